/*
 * Creates, updates and deletes vehicle records through the Vehicles business object, one endpoint
 * per HTTP verb, each checked against the token in the request body. All three work the same way.
 * LogOn.Connect opens robject, and the Vehicles object does the work on that connection. On
 * success the endpoint returns a ReturnID holding the record's ID and its ID field name. Every
 * failure, whether a failed logon, a failed operation or an exception, falls through to a shared
 * tail that combines robject's errors, closes the database and returns 400.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Models;
using GalmeBex;
using System.Text.Json;
using System.ServiceModel;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class VehicleController : ControllerBase
    {
        private readonly ILogger<VehicleController> _logger;

        public VehicleController(ILogger<VehicleController> logger)
        {
            _logger = logger;
        }

        // POST: api/Vehicle
        [HttpPost]
        public async Task<ActionResult> PostVehicle(VehicleAdd vehicle)
        {
            DataBase robject;
            string log = "";
            string filename = "";
            string uid = "";
            int soperateservicesid = 0;
            DateTime validuntil = DateTime.MinValue;
            List<Error> lerrors = new List<Error>();
            robject = new DataBase();
            OAWebAPI.Controllers.Tools mytools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn mylogon = new OAWebAPI.Controllers.LogOn();

            try
            {
                // If Connect fails, the block is skipped and control reaches the shared tail
                // below, which returns whatever Connect recorded on robject.
                if (mylogon.Connect(vehicle.Token, ref robject, ref uid))

                {
                    bool bok;
                    Vehicles myvehicles = new Vehicles();
                    // AddNew starts a new record on this connection. The fields below are set
                    // after it, and Update saves them.
                    myvehicles.AddNew(robject);

                    // Only non-null request fields are copied. A null field keeps the value it had
                    // after AddNew.
                    if (vehicle.Number != null)
                    {
                        myvehicles.Number = vehicle.Number;
                    }
                    if (vehicle.Mark != null)
                    {
                        myvehicles.Mark = vehicle.Mark;
                    }
                    if (vehicle.Trailer != null)
                    {
                        myvehicles.Trailer = vehicle.Trailer;
                    }
                    if (vehicle.Comment != null)
                    {
                        myvehicles.Comment = vehicle.Comment;
                    }
                    bok = myvehicles.Update();
                    if (bok)
                    {
                        // rid is filled from myvehicles after Update, so it carries the ID of the
                        // saved record.
                        ReturnID rid = new ReturnID();
                        rid.ID = myvehicles.ID;
                        rid.IDFieldName = myvehicles.IDFieldName;
                        myvehicles.Dispose();
                        robject.CloseDatabase();
                        robject.Dispose();

                        return Ok(rid);
                    }
                    else
                    {
                        // Only the business object is released here. robject is closed by the
                        // shared tail after its errors are collected.
                        myvehicles.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                mytools.AddError(robject, -1, e.Message, "", "", "VehiclesController", "PostVehicle", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Every unsuccessful path ends here, including a failed Connect, a failed Update and a
            // caught exception. Successful paths return before this point.
            lerrors = mytools.CombineErrors(robject, uid);
            robject.CloseDatabase();
            robject.Dispose();
            return BadRequest(lerrors);
        }

        // PUT: api/Vehicle
        [HttpPut]
        public async Task<IActionResult> PutVehicle(VehicleUpdate vehicle)
        {
            DataBase robject;
            string log = "";
            string filename = "";
            string uid = "";
            DateTime validuntil = DateTime.MinValue;
            List<Error> lerrors = new List<Error>();
            robject = new DataBase();
            OAWebAPI.Controllers.Tools mytools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn mylogon = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (mylogon.Connect(vehicle.Token, ref robject, ref uid))
                {
                    bool bok;
                    Vehicles myvehicles = new Vehicles();
                    // The existing record must load first. If GetByID fails, the request ends with
                    // the errors it recorded and no update is tried.
                    bok = myvehicles.GetByID(vehicle.OA_VehiclesID, robject, false);
                    if (!bok)
                    {
                        lerrors = mytools.CombineErrors(robject, uid);
                        myvehicles.Dispose();
                        robject.CloseDatabase();
                        robject.Dispose();
                        return BadRequest(lerrors);
                    }

                    // This is a partial update. A null field leaves the stored value unchanged, so
                    // a client cannot clear a field by sending null.
                    if (vehicle.Number != null)
                    {
                        myvehicles.Number = vehicle.Number;
                    }
                    if (vehicle.Mark != null)
                    {
                        myvehicles.Mark = vehicle.Mark;
                    }
                    if (vehicle.Trailer != null)
                    {
                        myvehicles.Trailer = vehicle.Trailer;
                    }
                    if (vehicle.Comment != null)
                    {
                        myvehicles.Comment = vehicle.Comment;
                    }
                    bok = myvehicles.Update();
                    if (bok)
                    {
                        ReturnID rid = new ReturnID();
                        rid.ID = myvehicles.ID;
                        rid.IDFieldName = myvehicles.IDFieldName;
                        myvehicles.Dispose();
                        robject.CloseDatabase();
                        robject.Dispose();

                        return Ok(rid);
                    }
                    else
                    {
                        myvehicles.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                mytools.AddError(robject, -1, e.Message, "", "", "VehiclesController", "PutVehicle", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            lerrors = mytools.CombineErrors(robject, uid);
            robject.CloseDatabase();
            robject.Dispose();
            return BadRequest(lerrors);
        }

        // DELETE: api/Vehicle
        [HttpDelete]
        public async Task<IActionResult> DeleteVehicle(VehicleDelete vehicle)
        {
            DataBase robject;
            string log = "";
            string filename = "";
            string uid = "";
            DateTime validuntil = DateTime.MinValue;
            List<Error> lerrors = new List<Error>();
            robject = new DataBase();
            OAWebAPI.Controllers.Tools mytools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn mylogon = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (mylogon.Connect(vehicle.Token, ref robject, ref uid))
               
                {
                    bool bok;
                    Vehicles myvehicles = new Vehicles();
                    // Delete takes the ID directly without loading the record first. On success,
                    // the ReturnID is read from myvehicles as it stands after the delete.
                    bok=myvehicles.Delete(vehicle.OA_VehiclesID, robject, false);
                    if (bok)
                    {
                        ReturnID rid = new ReturnID();
                        rid.ID = myvehicles.ID;
                        rid.IDFieldName = myvehicles.IDFieldName;
                        myvehicles.Dispose();
                        robject.CloseDatabase();
                        robject.Dispose();

                        return Ok(rid);
                    }
                    else
                    {
                        myvehicles.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                mytools.AddError(robject, -1, e.Message, "", "", "VehiclesController", "DeleteVehicle", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // This shared tail handles a failed logon, a failed delete and a caught exception.
            lerrors = mytools.CombineErrors(robject, uid);
            robject.CloseDatabase();
            robject.Dispose();
            return BadRequest(lerrors);
        }
    }
}
