/*
 * Exposes create, update and delete endpoints for manufacturing planning orders, each taking a
 * model that carries an access token and the order fields. Every action follows the same path: it
 * builds a DataBase, opens it through LogOn.Connect with the token, and then drives an
 * OA_BusinessObject.ManufacturingPlanningOrder against it. On success it returns 200 with a
 * ReturnID holding the record's ID and ID field name. Otherwise it returns 400 with the errors
 * that Tools.CombineErrors gathers from the database and the token message. Exceptions are caught
 * and written into the database's error list, so they reach the client through that same 400 body
 * instead of propagating.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token takes the class name without its Controller suffix, so these actions
    /// answer on api/ManufacturingPlanningOrder and differ only by HTTP verb; GroupName places them
    /// under Manufacturing in the API explorer.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class ManufacturingPlanningOrderController : ControllerBase
    {
        private readonly ILogger<ManufacturingPlanningOrderController> _logger;

        /// <summary>
        /// The logger is supplied by ASP.NET Core dependency injection when the framework creates
        /// the controller for a request.
        /// </summary>
        public ManufacturingPlanningOrderController(ILogger<ManufacturingPlanningOrderController> logger)
        {
            this._logger = logger;
        }

        /// <summary>
        /// Creates a new order: with [ApiController] the complex parameter binds from the JSON
        /// body, which must include Token as well as any fields to set.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostManufacturingPlanningOrder(OAWebAPI.Models.ManufacturingPlanningOrder manufacturingPlanningOrder)
        {
            OA_BusinessObject.DataBase dataBase;
            string strToken = "";

            string strStartCatalogString = "";

            string strErrorTokenMessage = "";

            int intUserId = 0;

            DateTime dtmLastAccessDate = DateTime.MinValue;

            List<OAWebAPI.Models.Error> lstErrors = new List<OAWebAPI.Models.Error>();

            // The database object is created before the try block so the catch block and the
            // shared error path below can still record and read errors when Connect fails or
            // throws.
            dataBase = new OA_BusinessObject.DataBase();

            var oTools = new OAWebAPI.Controllers.Tools();
            var oLogOn = new OAWebAPI.Controllers.LogOn();
            try
            {
                // A false result skips all business logic; the token message filled through the
                // ref argument is later merged into the 400 response by CombineErrors.
                if (oLogOn.Connect(manufacturingPlanningOrder.Token, ref dataBase, ref strErrorTokenMessage))
                {
                    OA_BusinessObject.ManufacturingPlanningOrder oManufacturingPlanningOrder = new OA_BusinessObject.ManufacturingPlanningOrder();
                    // AddNew is called with the connected database before any property is
                    // assigned, so the assignments below apply to the new record.
                    oManufacturingPlanningOrder.AddNew(dataBase);
                    // Only fields present in the body are copied, and nullable values are
                    // unwrapped with .Value; a field left out keeps whatever value it has after
                    // AddNew.
                    if (manufacturingPlanningOrder.Comment != null)
                    {
                        oManufacturingPlanningOrder.Comment = manufacturingPlanningOrder.Comment;
                    }
                    if (manufacturingPlanningOrder.Date != null)
                    {
                        oManufacturingPlanningOrder.Date = manufacturingPlanningOrder.Date.Value;
                    }
                    if (manufacturingPlanningOrder.DocumentNumber != null)
                    {
                        oManufacturingPlanningOrder.DocumentNumber = manufacturingPlanningOrder.DocumentNumber.Value;
                    }
                    if (manufacturingPlanningOrder.OA_DebitorCreditorID != null)
                    {
                        oManufacturingPlanningOrder.OA_DebitorCreditorID = manufacturingPlanningOrder.OA_DebitorCreditorID.Value;
                    }
                    if (manufacturingPlanningOrder.OrdererCode != null)
                    {
                        oManufacturingPlanningOrder.OrdererCode = manufacturingPlanningOrder.OrdererCode;
                    }


                    // The boolean result alone decides between returning the new ID and falling
                    // through to the error response.
                    Boolean succeeded = oManufacturingPlanningOrder.Update(false, false);
                    if (succeeded)
                    {
                        OAWebAPI.Models.ReturnID oReturnId = new OAWebAPI.Models.ReturnID();
                        // ID and IDFieldName are copied out before Dispose, because the business
                        // object is released right after.
                        oReturnId.ID = oManufacturingPlanningOrder.ID;
                        oReturnId.IDFieldName = oManufacturingPlanningOrder.IDFieldName;
                        oManufacturingPlanningOrder.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return Ok(oReturnId);
                    }
                    else
                    {
                        // Only the business object is released here; the database stays open
                        // because CombineErrors below reads the errors that Update left on it.
                        oManufacturingPlanningOrder.Dispose();
                    }
                    
                }

            }
            catch (Exception ex)
            {
                // The exception text is stored as an error with code -1, tagged with this action's
                // name, so it is returned in the 400 body like any other error.
                oTools.AddError(dataBase, -1, ex.Message, "", "", "ManufacturingPlanningOrdersController", "PostManufacturingPlanningOrder", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // This shared exit covers three cases: Connect refused the token, Update returned
            // false, or an exception was caught; the database is closed only after its errors are
            // read.
            lstErrors = oTools.CombineErrors(dataBase, strErrorTokenMessage);
            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(lstErrors);
        }

        /// <summary>
        /// Updates an existing order identified by OA_ManufacturingPlanningOrdersID in the body,
        /// using the same token check, field copy and response shape as the POST action.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutManufacturingPlanningOrder(OAWebAPI.Models.ManufacturingPlanningOrder manufacturingPlanningOrder)
        {
            OA_BusinessObject.DataBase dataBase;
            string strToken = "";

            string strStartCatalogString = "";

            string strErrorTokenMessage = "";

            DateTime dtmLastAccessDate = DateTime.MinValue;

            List<OAWebAPI.Models.Error> lstErrors = new List<OAWebAPI.Models.Error>();

            dataBase = new OA_BusinessObject.DataBase();

            var oTools = new OAWebAPI.Controllers.Tools();
            var oLogOn = new OAWebAPI.Controllers.LogOn();
            try
            {
                if (oLogOn.Connect(manufacturingPlanningOrder.Token, ref dataBase, ref strErrorTokenMessage))
                {
                    OA_BusinessObject.ManufacturingPlanningOrder oManufacturingPlanningOrder = new OA_BusinessObject.ManufacturingPlanningOrder();
                    // The stored record is loaded first so that the fields left out of the body
                    // keep their saved values when Update writes the record back.
                    Boolean succeededByID = oManufacturingPlanningOrder.GetByID(manufacturingPlanningOrder.OA_ManufacturingPlanningOrdersID, dataBase, false);
                    // If loading fails, the action returns at once with the collected errors and
                    // never calls Update on an object that holds no record.
                    if (!succeededByID)
                    {
                        lstErrors = oTools.CombineErrors(dataBase, strErrorTokenMessage);
                        oManufacturingPlanningOrder.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return BadRequest(lstErrors);
                    }
                    // This is a partial update: a body with only Comment set changes the comment
                    // and leaves Date, DocumentNumber, OA_DebitorCreditorID and OrdererCode as
                    // loaded.
                    if (manufacturingPlanningOrder.Comment != null)
                    {
                        oManufacturingPlanningOrder.Comment = manufacturingPlanningOrder.Comment;
                    }
                    if (manufacturingPlanningOrder.Date != null)
                    {
                        oManufacturingPlanningOrder.Date = manufacturingPlanningOrder.Date.Value;
                    }
                    if (manufacturingPlanningOrder.DocumentNumber != null)
                    {
                        oManufacturingPlanningOrder.DocumentNumber = manufacturingPlanningOrder.DocumentNumber.Value;
                    }
                    if (manufacturingPlanningOrder.OA_DebitorCreditorID != null)
                    {
                        oManufacturingPlanningOrder.OA_DebitorCreditorID = manufacturingPlanningOrder.OA_DebitorCreditorID.Value;
                    }
                    if (manufacturingPlanningOrder.OrdererCode != null)
                    {
                        oManufacturingPlanningOrder.OrdererCode = manufacturingPlanningOrder.OrdererCode;
                    }


                    Boolean succeeded = oManufacturingPlanningOrder.Update(false, false);
                    if (succeeded)
                    {
                        OAWebAPI.Models.ReturnID oReturnId = new OAWebAPI.Models.ReturnID();
                        oReturnId.ID = oManufacturingPlanningOrder.ID;
                        oReturnId.IDFieldName = oManufacturingPlanningOrder.IDFieldName;
                        oManufacturingPlanningOrder.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return Ok(oReturnId);
                    }
                    else
                    {
                        oManufacturingPlanningOrder.Dispose();
                    }

                }

            }
            catch (Exception ex)
            {
                oTools.AddError(dataBase, -1, ex.Message, "", "", "ManufacturingPlanningOrdersController", "PutManufacturingPlanningOrder", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // This line is reached when the token is rejected, when Update returns false, or after
            // an exception; an error from GetByID returns earlier.
            lstErrors = oTools.CombineErrors(dataBase, strErrorTokenMessage);

            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(lstErrors);
        }

        /// <summary>
        /// Deletes an order; the model is still bound from the request body, and only Token and
        /// OA_ManufacturingPlanningOrdersID are read.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteManufacturingPlanningOrder(OAWebAPI.Models.ManufacturingPlanningOrder manufacturingPlanningOrder)
        {
            
            OA_BusinessObject.DataBase dataBase;

            string strToken = "";

            string strStartCatalogString = "";

            string strErrorTokenMessage = "";

            DateTime dtmLastAccessDate = DateTime.MinValue;

            List<OAWebAPI.Models.Error> lstErrors = new List<OAWebAPI.Models.Error>();

            dataBase = new OA_BusinessObject.DataBase();

            var oTools = new OAWebAPI.Controllers.Tools();
            var oLogOn = new OAWebAPI.Controllers.LogOn();
            try
            {
                if (oLogOn.Connect(manufacturingPlanningOrder.Token, ref dataBase, ref strErrorTokenMessage))
                {
                    OA_BusinessObject.ManufacturingPlanningOrder oManufacturingPlanningOrder = new OA_BusinessObject.ManufacturingPlanningOrder();

                    // Delete receives the ID and database directly, so no record is loaded before
                    // it; its boolean result picks the response.
                    Boolean succeeded = oManufacturingPlanningOrder.Delete(manufacturingPlanningOrder.OA_ManufacturingPlanningOrdersID, dataBase, false);
                    if (succeeded)
                    {
                        OAWebAPI.Models.ReturnID oReturnId = new OAWebAPI.Models.ReturnID();
                        // The response echoes whatever ID and IDFieldName the business object
                        // holds after Delete.
                        oReturnId.ID = oManufacturingPlanningOrder.ID;
                        oReturnId.IDFieldName = oManufacturingPlanningOrder.IDFieldName;
                        oManufacturingPlanningOrder.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return Ok(oReturnId);
                    }
                    else
                    {
                        oManufacturingPlanningOrder.Dispose();
                    }
                }

            }
            catch (Exception ex)
            {
                oTools.AddError(dataBase, -1, ex.Message, "", "", "ManufacturingPlanningOrdersController", "DeleteManufacturingPlanningOrder", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            lstErrors = oTools.CombineErrors(dataBase, strErrorTokenMessage);

            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(lstErrors);
        }
    }
}
