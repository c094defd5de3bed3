/*
 * Returns one page of the vehicle list as a JSON string, after LogOn.Connect has checked the
 * token. The page is chosen by the paging, filter and sort values in the ListProps body.
 * Vehicles.GetDataTable reads the rows. ListResult.GetListResult then combines them with the
 * Vehicles object's RowCount and PageCount and the requested page values.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Models;
using GalmeBex;
using System.Text.Json;
using System.ServiceModel;
using System.Data;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class VehiclesListController : ControllerBase
    {
        private readonly ILogger<VehiclesListController> _logger;

        public VehiclesListController(ILogger<VehiclesListController> logger)
        {
            _logger = logger;
        }

        // POST: api/VehiclesList
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            DataBase robject;
            string log = "";
            string filename = "";
            string uid = "";
            string jsonresult = "";
            DateTime validuntil = DateTime.MinValue;
            List<Error> lerrors = new List<Error>();
            robject = new DataBase();
            OAWebAPI.Controllers.Tools mytools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn mylogon = new OAWebAPI.Controllers.LogOn();
            try
            {
                if (mylogon.Connect(LP.Token, ref robject, ref uid))
               
                {
                    Vehicles myvehicles = new Vehicles();
                    DataTable dt = myvehicles.GetDataTable(robject, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Success is judged by the error count on robject, not by a return value. Any
                    // error recorded during the read sends the request to the 400 tail, even if dt
                    // came back.
                    if (robject.ErrorsCount() == 0)
                    {
                        ListResult myresult = new ListResult();
                        // The result is already serialized, so Ok returns it as a plain string.
                        jsonresult = myresult.GetListResult(myvehicles.RowCount, myvehicles.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        myresult.Dispose();
                        myresult = null;
                        if (dt != null)
                        {
                            dt = null;
                        }
                        myvehicles.Dispose();
                        robject.CloseDatabase();
                        robject.Dispose();
                        return Ok(jsonresult);
                    }
                    else
                    {
                        myvehicles.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                mytools.AddError(robject, -1, e.Message, "", "", "VehiclesListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // This shared failure tail handles a failed logon, a read that left errors and a
            // caught exception.
            lerrors = mytools.CombineErrors(robject, uid);
            robject.CloseDatabase();
            robject.Dispose();
            return BadRequest(lerrors);
        }
    }
}
