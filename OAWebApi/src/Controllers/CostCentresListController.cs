/*
 * Serves a POST endpoint that returns a page of CostCentre rows as a JSON string. LogOn.Connect
 * validates the request token and provides the database session. The CostCentre business object
 * queries a DataTable, which ListResult wraps together with its row and page counts. Failures from
 * logon, the query or an exception all accumulate on the DataBase object and leave through one
 * BadRequest path that closes the database last.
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
    /// Retrieve List data from DataBase Table CostCentres
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CostCentresListController : ControllerBase
    {
        private readonly ILogger<CostCentresListController> _logger;

        /// <summary>
        /// Create a CostCentresListController
        /// </summary>
        public CostCentresListController(ILogger<CostCentresListController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Receive to list the query results
        /// </summary>
        /// <param name="LP">Receive Json Description and Example as below</param>
        /// <returns>Returns all fields in the Table where the specified [Filter] exists</returns>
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
                // Connect works on db and Token by reference, so it decides which session and
                // which token the rest of the method uses. A false result skips the query
                // entirely.
                if (LogOn.Connect(LP.Token, ref db, ref Token))
                {
                    OA_BusinessObject.CostCentre poTermslist = new OA_BusinessObject.CostCentre();

                    // The request's filter, sort, page size and page number are passed unchanged
                    // to the query. The row and page totals are left on poTermslist.
                    System.Data.DataTable DT =
                            poTermslist.GetDataTable(db, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Errors raised by the query are recorded on db. A nonzero count disposes
                    // poTermslist and drops to the error response instead of returning data.
                    if (db.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        string JsonResult;
                        // poTermslist.RowCount and PageCount are valid only after GetDataTable,
                        // which is why this call follows it.
                        JsonResult = LR.GetListResult(poTermslist.RowCount, poTermslist.PageCount, LP.TopRecordsCount, LP.PageNumber, DT);
                        LR.Dispose();
                        LR = null;

                        if (DT != null)
                        {
                            DT = null;
                        }
                        poTermslist.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(JsonResult);
                    }
                    poTermslist.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is stored on db as an error with code -1, so the caller
                // sees it through CombineErrors.
                Utility.AddError(db, -1, ex.Message, "", "", "CostCentresListController", "PostListProps",
                                      "JaldaDorWebService", "JaldaDor",
                                      OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Every unsuccessful path reaches this point. CombineErrors reads db before the
            // database is closed.
            ErrorSummary = Utility.CombineErrors(db, Token);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorSummary);
        }
    }
}
