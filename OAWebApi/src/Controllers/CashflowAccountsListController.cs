/*
 * Returns one page of cash flow accounts for a POST whose body gives the top count, filter, sort
 * and page number. After LogOn.Connect accepts the token, CashflowAccounts.GetDataTable runs the
 * query. ListResult.GetListResult then turns the table and the row and page counts into the string
 * sent back with 200. A failed logon, any error recorded on the connection, or an exception
 * produces 400 with the combined error list.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class CashflowAccountsListController : ControllerBase
    {
        private readonly ILogger<CashflowAccountsListController> _logger;
        
        public CashflowAccountsListController(ILogger<CashflowAccountsListController> logger) => _logger = logger;

        // Post api/CashflowAccountsList
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            List<CashflowAccountListItem> list = new List<CashflowAccountListItem>();
            DataBase con;
            string LogOnSQL = "";
            string LogOnOA_APIKeysID="";
            string sql = "";
            string xmlList = "";
            DateTime LastUpdateDate=DateTime.MinValue;
            List<Error> l = new List<Error>();

            con = new DataBase();

            Tools To = new Tools();

            LogOn LO = new LogOn();
            try
            {
                if (LO.Connect(LP.Token, ref con, ref LogOnOA_APIKeysID))
                {
                    CashflowAccounts list2 = new CashflowAccounts();
                    var dt = list2.GetDataTable(con, LP.TopRecordsCount, LP.Filter, LP.Sort,  LP.PageNumber);
                    // Success is judged by con.ErrorsCount rather than by dt, so a query that
                    // records an error on the connection falls through to the error response even
                    // if a table came back.
                    if (con.ErrorsCount() == 0)
                    {
                        ListResult lr2 = new ListResult();
                        // RowCount and PageCount are read from list2 after the query and passed
                        // with the requested top count and page number, so the returned string can
                        // describe the paging.
                        xmlList = lr2.GetListResult(list2.RowCount, list2.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        lr2.Dispose();
                        lr2 = null;
                        if (dt != null)
                        {
                            dt = null;
                        }
                        list2.Dispose();
                        con.CloseDatabase();
                        con.Dispose();
                        return Ok(xmlList);
                    }
                    else
                    {
                        list2.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                To.AddError(con, -1, ex.Message, "", "", "CashflowAccountsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed logon, a query error or an exception.
            l = To.CombineErrors(con, LogOnOA_APIKeysID);

            con.CloseDatabase();
            con.Dispose();

            return BadRequest(l);
        }

    }
}
