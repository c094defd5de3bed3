/*
 * Returns one page of manufacturing execution orders as a JSON string. LogOn.Connect first opens
 * the DataBase with the token from ListProps. The business object then runs one query with the
 * requested top count, filter, sort and page number. ListResult wraps the rows together with row
 * and page counts. Any failure falls through to a shared tail that combines errors, closes the
 * connection and returns 400.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic;
using System.Threading.Tasks;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using Microsoft.AspNetCore.Http.HttpResults;
using OAWebAPI.Models;
using System.Data;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Newtonsoft.Json;
using System.Linq.Expressions;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class ManufacturingExecutionOrdersListController : ControllerBase
    {
        private readonly ILogger<ManufacturingExecutionOrdersListController> _logger;
        public ManufacturingExecutionOrdersListController(ILogger<ManufacturingExecutionOrdersListController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// POST carries the paging, filter and sort options in the request body instead of the URL.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            DataBase DB;
            string Username = "", Password = "", sToken = "", Message = "", sAction = "";
            string sJSON = "";
            DateTime dTokenExpirationDate, dManufacturingDate = DateTime.MinValue;
            OAWebAPI.Models.ReturnID returnID = new OAWebAPI.Models.ReturnID();
            List<OAWebAPI.Models.Error> lErrors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            OAWebAPI.Controllers.Tools tTools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn tLogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (tLogOn.Connect(LP.Token, ref DB, ref Message))
                {
                    OA_BusinessObject.ManufacturingExecutionOrder manufacturingExecutionOrderBO = new OA_BusinessObject.ManufacturingExecutionOrder();
                    DataTable MITable = manufacturingExecutionOrderBO.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Success is judged by DB.ErrorsCount() being zero, not by MITable. A query
                    // that records an error therefore answers 400 even if a table came back.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        // RowCount and PageCount are read from the business object only after
                        // GetDataTable has run. The result is already a string, and that string
                        // becomes the response body.
                        sJSON = LR.GetListResult(manufacturingExecutionOrderBO.RowCount, manufacturingExecutionOrderBO.PageCount, LP.TopRecordsCount, LP.PageNumber, MITable);
                        LR.Dispose();LR = null;
                        if (MITable != null) { MITable = null; }
                       manufacturingExecutionOrderBO.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(sJSON);
                    }

                   // The query recorded errors. Only the business object is released here, and DB
                   // goes on to the shared tail for reporting and closing.
                   manufacturingExecutionOrderBO.Dispose();
                }
            }
            catch (Exception Ex)
            {
                tTools.AddError(DB, -1, Ex.Message, "", "", "ManufacturingExecutionOrdersListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            lErrors = tTools.CombineErrors(DB, Message);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }
    }
    }
