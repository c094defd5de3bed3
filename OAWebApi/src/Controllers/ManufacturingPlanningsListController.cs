/*
 * Returns one page of manufacturing plannings as a formatted string through a POST endpoint driven
 * by a ListProps body. The token is checked by LogOn.Connect, ManufacturingPlanning.GetDataTable
 * runs the filtered, sorted and paged query, and ListResult combines the table with the RowCount
 * and PageCount it produced. The response is 200 with that string only when the database reports
 * no errors. A rejected token, query errors or a caught exception all lead to a 400 with the
 * errors merged by Tools.CombineErrors.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route becomes api/ManufacturingPlanningsList, taken from the class name without its
    /// Controller suffix.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class ManufacturingPlanningsListController : ControllerBase
    {
        private readonly ILogger<ManufacturingPlanningsListController> _logger;

        public ManufacturingPlanningsListController(ILogger<ManufacturingPlanningsListController> logger)
        {
            this._logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP)
        {
            OA_BusinessObject.DataBase dataBase;

            string strToken = "";

            string strStartCatalogString = "";

            string strErrorTokenMessage = "";

            string strPersonalResultListItem = "";

            DateTime dtmLastAccessDate = DateTime.MinValue;

            List<OAWebAPI.Models.Error> lstErrors = new List<OAWebAPI.Models.Error>();

            dataBase = new OA_BusinessObject.DataBase();

            var oTools = new OAWebAPI.Controllers.Tools();
            var oLogOn = new OAWebAPI.Controllers.LogOn();
            try
            {
               if (oLogOn.Connect(LP.Token, ref dataBase, ref strErrorTokenMessage))
                    {

                        OA_BusinessObject.ManufacturingPlanning oManufacturingPlanning = new OA_BusinessObject.ManufacturingPlanning();
                        // The business object's RowCount and PageCount are read after this call,
                        // so the query has to come first.
                        System.Data.DataTable dtbl = oManufacturingPlanning.GetDataTable(dataBase, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                        // Query failures are detected through errors recorded on the database
                        // rather than through the returned table.
                        if (dataBase.ErrorsCount() == 0)
                        {
                            ListResult oListResult = new ListResult();
                            // The totals from the query and the caller's TopRecordsCount and
                            // PageNumber all go into the result string.
                            strPersonalResultListItem = oListResult.GetListResult(oManufacturingPlanning.RowCount, oManufacturingPlanning.PageCount, LP.TopRecordsCount, LP.PageNumber, dtbl);
                            oListResult.Dispose();
                            oListResult = null;
                            if (dtbl != null)
                            {
                                dtbl = null;
                            }
                            oManufacturingPlanning.Dispose();
                            dataBase.CloseDatabase();
                            dataBase.Dispose();
   
                            return Ok(strPersonalResultListItem);
                        }
                        else
                        {
                             // The database is kept open on this path so CombineErrors below can
                             // read the errors the query left on it.
                             oManufacturingPlanning.Dispose();
                        }
                    }

            }
            catch (Exception ex)
            {
                oTools.AddError(dataBase, -1, ex.Message, "", "", "ManufacturingPlanningsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // This shared exit merges the database errors with any token message from Connect
            // before the database is closed.
            lstErrors = oTools.CombineErrors(dataBase, strErrorTokenMessage);

            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(lstErrors);
        }
    }
}
