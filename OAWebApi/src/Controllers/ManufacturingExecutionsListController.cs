/*
 * Handles a POST that checks the caller's token, loads one filtered, sorted page of manufacturing
 * execution rows and returns them as a list-result string with 200 OK. Any failure ends in 400 Bad
 * Request with a list of errors instead. The database object is passed by ref into the logon,
 * which may replace it. It then serves as the shared error store that the success check and the
 * error response both read.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using OA_BusinessObject;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class ManufacturingExecutionsListController : ControllerBase
    {
        private readonly ILogger<ManufacturingExecutionsListController> _logger;

        public ManufacturingExecutionsListController(ILogger<ManufacturingExecutionsListController> logger)
        {
            _logger = logger;
        }

        // POST: api/ManufacturingExecutionsList
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP)
        {
            DataBase oDataBase;
            string ConnectionString = "";
            string Token = "";
            string ErrorString = "";
            string SP = "";
            DateTime Now = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            oDataBase = new DataBase();

            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                // Connect may replace oDataBase through the ref argument and writes its failure
                // text into ErrorString. A false result skips straight to the error response.
                if (LogOn.Connect(LP.Token, ref oDataBase, ref ErrorString))
                {
                    ManufacturingExecution oManufacturingExecution = new() { };
                    DataTable Datatable = oManufacturingExecution.GetDataTable(oDataBase, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Success is judged by errors recorded on the database object, not by
                    // exceptions. If any were recorded, only the execution object is disposed and
                    // control falls through to the 400 path.
                    if (oDataBase.ErrorsCount() == 0)
                    {
                        ListResult oListResult = new ListResult();
                        // Row and page counts are read from oManufacturingExecution after
                        // GetDataTable has run. They are packed together with the requested top
                        // count, page number and table rows into the string returned as the 200
                        // body.
                        SP = oListResult.GetListResult(oManufacturingExecution.RowCount, oManufacturingExecution.PageCount, LP.TopRecordsCount, LP.PageNumber, Datatable);
                        oListResult.Dispose();
                        oListResult = null;
                        if (Datatable != null)
                        {
                            Datatable = null;
                        }
                        oManufacturingExecution.Dispose();

                        // This return leaves before the cleanup at the end, so the database must
                        // be closed and disposed here as well.
                        oDataBase.CloseDatabase();
                        oDataBase.Dispose();
                        return Ok(SP);
                    }

                    oManufacturingExecution.Dispose();
                }
            }

            catch (Exception ex)
            {
                // The exception is recorded as an error on the database object rather than
                // rethrown, so CombineErrors below includes it.
                t.AddError(oDataBase, -1, ex.Message, "", "", "ManufacturingExecutionsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);

            }



            // This point is reached after a failed logon, after recorded database errors, or after
            // an exception. The logon ErrorString is merged with the recorded errors to form the
            // 400 body.
            Errors = t.CombineErrors(oDataBase, ErrorString);

            oDataBase.CloseDatabase();
            oDataBase.Dispose();
            return BadRequest(Errors);
        }
    }
}
