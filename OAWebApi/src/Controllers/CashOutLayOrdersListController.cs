/*
 * Serves a POST endpoint that returns one filtered, sorted page of cash outlay orders as a string.
 * The request token goes to LogOn.Connect, which receives DB and the user nickname by reference.
 * CashOutLayOrder then fills a DataTable for the requested page, and ListResult wraps it with the
 * row and page counts. Every failure leads to a BadRequest built from the errors recorded on DB.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System.Data;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Menegerial transactions")]
    public class CashOutLayOrdersListController : ControllerBase
    {
        private readonly ILogger<CashOutLayOrdersListController> _logger;

        public CashOutLayOrdersListController(ILogger<CashOutLayOrdersListController> logger)
        {
            _logger = logger;
        }

        // POST: api/CashOutLayOrdersList
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(CashOutLayOrdersListProps LP)
        {
            DataBase DB;
            string asCompanyCode = "";
            string userNickName = "";
            string asMessage = "";
            string result = "";
            DateTime ldValueDate = DateTime.MinValue;

            List<Error> Errors = new List<Error>();

            DB = new DataBase();
            Tools clTools = new Tools();
            LogOn clLog = new LogOn();

            try
            {
                // If Connect returns false, control skips straight to the error path, so the
                // response carries only the errors Connect recorded on DB.
                if (clLog.Connect(LP.Token, ref DB, ref userNickName))
                {
                    OA_BusinessObject.CashOutLayOrder cashOutLayOrder = new OA_BusinessObject.CashOutLayOrder();

                    DataTable dt;
                    dt = cashOutLayOrder.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                        
                    // Data errors are checked through DB's error count rather than exceptions, so
                    // dt and the counts are used only when no error was recorded.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult listResult = new ListResult();
                        Int32 recordsCount = cashOutLayOrder.RowCount;
                        Int32 pageCount = cashOutLayOrder.PageCount;

                        result = listResult.GetListResult(recordsCount, pageCount, LP.TopRecordsCount, LP.PageNumber, dt);

                        listResult.Dispose();
                        listResult = null;
                        
                        if (dt != null) { dt = null; }
                        // The success path does its own cleanup here because its early return
                        // never reaches the closing of DB further down.
                        cashOutLayOrder.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(result);
                    }
                    else
                        cashOutLayOrder.Dispose();
                }
            }
            catch (System.Exception exp)
            {
                // The exception is recorded on DB, not rethrown, so CombineErrors reports it
                // together with any errors logged earlier.
                clTools.AddError(DB, -1, exp.Message, "", "", "CashOutLayOrdersListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // userNickName stays empty when the token never connected.
            Errors = clTools.CombineErrors(DB, userNickName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }
    }
}
