/*
 * Serves one paged list of manufacturing planning orders through a POST endpoint that takes a
 * ListProps body with token, filter, sort, page size and page number. After LogOn.Connect accepts
 * the token, ManufacturingPlanningOrder.GetDataTable fetches the page and fills RowCount and
 * PageCount. ListResult then turns these counts and the table into the string returned with 200.
 * Any error recorded on the database, a rejected token or a caught exception leads to a 400
 * holding the combined error list.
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
    /// This resolves to api/ManufacturingPlanningOrdersList; it lists records and uses POST so the
    /// filter and paging options travel in the body.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class ManufacturingPlanningOrdersListController : ControllerBase
    {
        private readonly ILogger<ManufacturingPlanningOrdersListController> _logger;

        public ManufacturingPlanningOrdersListController(ILogger<ManufacturingPlanningOrdersListController> logger)
        {
            this._logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP)
        {
            List<OAWebAPI.Models.ManufacturingPlanningOrderListItem> lstManufacturingPlanningOrderListItem = new List<OAWebAPI.Models.ManufacturingPlanningOrderListItem>();
            OA_BusinessObject.DataBase dataBase;

            string strToken = "";

            string strStartCatalogString = "";

            string strErrorTokenMessage = "";

            string strTransProposalListItem = "";

            DateTime dtmLastAccessDate = DateTime.MinValue;

            List<OAWebAPI.Models.Error> lstErrors = new List<OAWebAPI.Models.Error>();

            dataBase = new OA_BusinessObject.DataBase();

            var oTools = new OAWebAPI.Controllers.Tools();
            var oLogOn = new OAWebAPI.Controllers.LogOn();
            try
            {
                if (oLogOn.Connect(LP.Token, ref dataBase, ref strErrorTokenMessage))
                {

                    OA_BusinessObject.ManufacturingPlanningOrder oManufacturingPlanningOrder = new OA_BusinessObject.ManufacturingPlanningOrder();

                    // GetDataTable must run before RowCount and PageCount are read below, since
                    // those counts describe the query it just ran.
                    System.Data.DataTable dtbl = oManufacturingPlanningOrder.GetDataTable(dataBase, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Success is judged by the database's error count, not by the table, so any
                    // error recorded during the query turns the response into a 400.
                    if (dataBase.ErrorsCount() == 0)
                    {
                        var oListResult = new ListResult();
                        // The caller's page size and page number are passed along with the
                        // computed totals so the result string can describe the page as well as
                        // hold its rows.
                        strTransProposalListItem = oListResult.GetListResult(oManufacturingPlanningOrder.RowCount, oManufacturingPlanningOrder.PageCount, LP.TopRecordsCount, LP.PageNumber, dtbl);
                        oListResult.Dispose();
                        oListResult = null;
                        if (dtbl != null)
                        {
                            dtbl = null;
                        }
                        oManufacturingPlanningOrder.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return Ok(strTransProposalListItem);
                    }
                    else
                    {
                        // Only the business object is released; the database stays open because
                        // CombineErrors below still reads its errors.
                        oManufacturingPlanningOrder.Dispose();
                    }
                }

            }
            catch (Exception ex)
            {
                oTools.AddError(dataBase, -1, ex.Message, "", "", "ManufacturingPlanningOrdersListController", "PostListProps", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // This is reached on a rejected token, on query errors, or after an exception has been
            // stored through AddError.
            lstErrors = oTools.CombineErrors(dataBase, strErrorTokenMessage);

            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(lstErrors);
        }
    }
}
