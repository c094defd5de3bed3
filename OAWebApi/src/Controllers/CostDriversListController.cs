/*
 * Serves a POST endpoint that returns a page of CostDriver rows as a JSON string. After
 * LogOn.Connect validates the token, the CostDriver business object runs the filtered, sorted and
 * paged query into a DataTable. ListResult then packages the table with its counts. Logon
 * refusals, query errors and exceptions all end up as errors on the DataBase object, which one
 * shared block returns as a BadRequest once the database is closed.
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
    /// Retrieve List data from DataBase Table CostDriver
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class CostDriversListController : ControllerBase
    {
        private readonly ILogger<CostDriversListController> _logger;

        /// <summary>
        /// Create a CostDriversListController
        /// </summary>
        public CostDriversListController(ILogger<CostDriversListController> logger)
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
            OA_BusinessObject.DataBase dataBase;
            string Token;
            Token = "";
            List<OAWebAPI.Models.Error> ErrorSummary = new List<OAWebAPI.Models.Error>();
            dataBase = new OA_BusinessObject.DataBase();
            OAWebAPI.Controllers.Tools Utility = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LogOn = new OAWebAPI.Controllers.LogOn();
            try
            {
                // dataBase and Token are passed by reference, so Connect sets the session and
                // token used for the query and for CombineErrors. A false result leads straight to
                // the error block.
                if (LogOn.Connect(LP.Token, ref dataBase, ref Token))
                {
                    OA_BusinessObject.CostDriver RR = new OA_BusinessObject.CostDriver();

                    // The paging and filtering arguments come straight from ListProps. The query
                    // also stores RR.RowCount and RR.PageCount for the result below.
                    System.Data.DataTable DT =
                            RR.GetDataTable(dataBase, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // The query signals failure through dataBase's error count. Only a count of
                    // zero produces a JSON result.
                    if (dataBase.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        string JsonResult;
                        // The counts on RR are read after the query has filled them, and are
                        // paired with the caller's page size and page number.
                        JsonResult = LR.GetListResult(RR.RowCount, RR.PageCount, LP.TopRecordsCount, LP.PageNumber, DT);
                        LR.Dispose();
                        LR = null;

                        if (DT != null)
                        {
                            DT = null;
                        }
                        RR.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return Ok(JsonResult);
                    }
                    RR.Dispose();
                }
            }
            catch (Exception ex)
            {
                // An exception is kept on dataBase as an error with code -1, so it is returned
                // through the shared block.
                Utility.AddError(dataBase, -1, ex.Message, "", "", "CostDriverListController", "PostListProps",
                                      "JaldaDorWebService", "JaldaDor",
                                      OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // This single exit serves every failure. Errors are read from dataBase before it is
            // closed and disposed.
            ErrorSummary = Utility.CombineErrors(dataBase, Token);
            dataBase.CloseDatabase();
            dataBase.Dispose();
            return BadRequest(ErrorSummary);
        }
    }
}
