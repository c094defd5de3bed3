/*
 * Serves a POST endpoint that returns one page of CostCentreGroup rows as a JSON string.
 * LogOn.Connect checks the request token and supplies the database session. The business object
 * then fills a DataTable, and ListResult wraps that table and the paging counts into the response.
 * Errors collect on the DataBase object itself, so a refused token, a query error or an exception
 * all end in one shared block that turns them into a BadRequest.
 */
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Retrieve List data from DataBase Table CostCentreGroups
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class CostCentreGroupsListController : ControllerBase
    {
        private readonly ILogger<CostCentreGroupsListController> _logger;

        /// <summary>
        /// Creates a CostCentreGroupsListController
        /// </summary>
        public CostCentreGroupsListController(ILogger<CostCentreGroupsListController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Receive to list the query results
        /// </summary>
        /// <param name="LP">Receive Json Description and Example as below</param>
        /// <returns>Returns all fields in the Table where the specified [Filter]</returns>
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            OA_BusinessObject.DataBase db;
            string Token;
            Token = "";
            List<OAWebAPI.Models.Error> ErrorSummary = new List<OAWebAPI.Models.Error>();
            db = new OA_BusinessObject.DataBase();
            OAWebAPI.Controllers.Tools Utility = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LogOn = new OAWebAPI.Controllers.LogOn();
            try
            {
                // Connect takes db and Token by reference, so the session and token used
                // afterwards, including the token given to CombineErrors, are the ones it leaves
                // behind. A false result skips straight to the error block.
                if (LogOn.Connect(LP.Token, ref db, ref Token))
                {
                    OA_BusinessObject.CostCentreGroup polist = new OA_BusinessObject.CostCentreGroup();

                    System.Data.DataTable DT =
                            polist.GetDataTable(db, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Problems from GetDataTable are read back from db's error count. Any nonzero
                    // count skips the JSON result, disposes polist and falls through to the error
                    // response.
                    if (db.ErrorsCount() == 0)
                    {
                        string JsonResult;
                        ListResult LR = new ListResult();
                        // RowCount and PageCount are read from polist only after GetDataTable has
                        // run. They are passed together with the requested page size and page
                        // number so the result can describe the page.
                        JsonResult = LR.GetListResult(polist.RowCount, polist.PageCount, LP.TopRecordsCount, LP.PageNumber, DT);
                        LR.Dispose();
                        LR = null;

                        if (DT != null)
                        {
                            DT = null;
                        }
                        polist.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(JsonResult);
                    }
                    polist.Dispose();
                }
            }
            catch (Exception ex)
            {
                // An exception is recorded on db with code -1, together with the controller and
                // method names. CombineErrors below then reports it alongside any earlier errors.
                Utility.AddError(db, -1, ex.Message, "", "", "CostCentreGroupsListController", "PostListProps",
                                      "JaldaDorWebService", "JaldaDor",
                                      OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Every failure path ends here. The errors are gathered from db before the database is
            // closed, because closing comes last on every path.
            ErrorSummary = Utility.CombineErrors(db, Token);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorSummary);
        }
    }
}
