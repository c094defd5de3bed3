/*
 * Returns one page of bank transfer transit codes to clients posting to
 * api/BankTransfersTransitCodesList. The ListProps body carries the token plus the row limit,
 * filter, sort and page number. After LogOn.Connect succeeds, these values go to
 * BankTransfersTransitCodes.GetDataTable. ListResult.GetListResult then turns the resulting table,
 * together with the object's row and page counts, into the string sent back with 200. Any failure
 * returns a 400 with errors from Tools.CombineErrors.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;


namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]

    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class BankTransfersTransitCodesListController : ControllerBase
    {
        private readonly ILogger<BankTransfersTransitCodesListController> _logger;

        public BankTransfersTransitCodesListController(ILogger<BankTransfersTransitCodesListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            List<BankTransfersTransitCodeListItem> BankTransfersTransitCodeListItems = new List<BankTransfersTransitCodeListItem>();

            // DB is created before the try, so the catch and the error exit can use it even when
            // Connect fails.
            DataBase DB;
            string Token = "";
            string OAuthor = "";
            string CallingFrom = "";
            string ReturnedUserParamValue = "";
            DateTime DataSetDate = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();

            Tools Tools = new();
            LogOn LogOn = new();
            try
            {
                if (LogOn.Connect(LP.Token, ref DB, ref CallingFrom))
                {
                    OA_BusinessObject.BankTransfersTransitCodes BankTransfersTransitCodes = new OA_BusinessObject.BankTransfersTransitCodes();
                    System.Data.DataTable dt = BankTransfersTransitCodes.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Success is judged by the error count on DB rather than by the returned
                    // table, so a null table with no recorded errors still goes on to
                    // GetListResult.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult ListResult = new();
                        // RowCount and PageCount are read from the business object after
                        // GetDataTable has run, and the requested TopRecordsCount and PageNumber
                        // are passed alongside them.
                        ReturnedUserParamValue = ListResult.GetListResult(BankTransfersTransitCodes.RowCount, BankTransfersTransitCodes.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);

                        ListResult.Dispose();
                        ListResult = null;

                        if (dt != null)
                        {
                            dt = null;
                        }

                        BankTransfersTransitCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReturnedUserParamValue);
                    }
                    else
                    {
                        BankTransfersTransitCodes.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded against DB, so the CombineErrors call below, also
                // given DB, can report it.
                Tools.AddError(DB, -1, ex.Message, "", "", "BankTransfersTransitCodesListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            Errors = Tools.CombineErrors(DB, CallingFrom);
            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }
    }
}
