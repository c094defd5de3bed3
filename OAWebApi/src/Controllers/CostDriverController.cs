/*
 * Exposes add (POST), update (PUT) and delete (DELETE) for CostDriver records, all taking the same
 * CostDriver request model. Each action opens a DataBase object, validates the token through
 * LogOn.Connect, and then drives a CostDriver business object. Add calls AddNew then Update,
 * update calls GetByID then Update, and delete calls Delete. Success returns the record's ID and
 * ID field name. Every failure is gathered from the DataBase object into a BadRequest, and every
 * path closes and disposes the database before it returns.
 */
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Perform Create, Update and Delete functions on DataBase Table CostDriver
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class CostDriverController : ControllerBase
    {
        private readonly ILogger<CostDriverController> _logger;

        /// <summary>
        /// Create a CostDriverController
        /// </summary>
        public CostDriverController(ILogger<CostDriverController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Add a CostDriver item
        /// </summary>
        /// <param name="costDriver">Receive Json DataADD Description and Example</param>
        /// <returns>Returns the ID of the new CostDriver record</returns>
        [HttpPost]
        public async Task<ActionResult> PostCostDriver(OAWebAPI.Models.CostDriver costDriver)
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
                // Connect can replace dataBase and Token through their ref parameters. On failure,
                // nothing is written and control reaches the shared error block.
                if (LogOn.Connect(costDriver.Token, ref dataBase, ref Token))
                {
                    OA_BusinessObject.CostDriver CD = new OA_BusinessObject.CostDriver();
                    // AddNew receives dataBase and is called before any field is set, so
                    // Description and OA_ItemsID go onto the record that Update writes.
                    CD.AddNew(dataBase);

                    // Null request fields are not copied. On add, omitted fields keep what AddNew
                    // set, and OA_CostDriverID from the request is never read.
                    if (costDriver.Description != null)
                    {
                        CD.Description = costDriver.Description;
                    }

                    if (costDriver.OA_ItemsID != null)
                    {
                        // The null check comes first, so the cast only unwraps a present value.
                        // For example, OA_ItemsID = 40 becomes CD.OA_ItemsID = 40.
                        CD.OA_ItemsID = (int)costDriver.OA_ItemsID;
                    }

                    // Add always passes false to Update. The update action instead passes the
                    // request's After_update_fill_ID_field_values_in_BOM_datatable value.
                    bool result = CD.Update(false);

                    if (result)
                    {
                        OAWebAPI.Models.ReturnID ReturnValue = new OAWebAPI.Models.ReturnID();
                        // The response carries the ID the object holds after Update, together with
                        // its key field name.
                        ReturnValue.ID = CD.ID;
                        ReturnValue.IDFieldName = CD.IDFieldName;
                        CD.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return Ok(ReturnValue);
                    }
                    CD.Dispose();
                }
            }
            catch (Exception ex)
            {
                // An exception is stored on dataBase with code -1 and the controller and method
                // names, then reported by CombineErrors.
                Utility.AddError(dataBase, -1, ex.Message, "", "", "CostDriversController", "PostCostDriver",
                                      "JaldaDorWebService", "JaldaDor",
                                      OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Reached when Connect is refused, when Update fails, or after an exception. Errors
            // are read before dataBase is closed.
            ErrorSummary = Utility.CombineErrors(dataBase, Token);
            dataBase.CloseDatabase();
            dataBase.Dispose();
            return BadRequest(ErrorSummary);
        }

        /// <summary>
        /// Updates a CostDriver item
        /// </summary>
        /// <param name="costDriver">Receive Json DataUPDATE Description and Example</param>
        [HttpPut]
        public async Task<IActionResult> PutCostDriver(OAWebAPI.Models.CostDriver costDriver)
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
                if (LogOn.Connect(costDriver.Token, ref dataBase, ref Token))
                {
                    OA_BusinessObject.CostDriver PO = new OA_BusinessObject.CostDriver();

                    // OA_CostDriverID picks the row to change. If it cannot be loaded, the action
                    // returns its own BadRequest at once, so no field is touched and Update never
                    // runs.
                    bool Res = PO.GetByID(costDriver.OA_CostDriverID, dataBase, false);
                    if (!Res)
                    {
                        ErrorSummary = Utility.CombineErrors(dataBase, Token);
                        PO.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return BadRequest(ErrorSummary);
                    }

                    // This is a partial update. Sending only Description = "Setup" changes the
                    // description and leaves the stored OA_ItemsID as it was.
                    if (costDriver.Description != null)
                    {
                        PO.Description = costDriver.Description;
                    }

                    if (costDriver.OA_ItemsID != null)
                    {
                        PO.OA_ItemsID = (int)costDriver.OA_ItemsID;
                    }

                    // The request's After_update_fill_ID_field_values_in_BOM_datatable value is
                    // handed to Update unchanged. A false result falls through to the error block.
                    bool result = PO.Update(costDriver.After_update_fill_ID_field_values_in_BOM_datatable);

                    if (result)
                    {
                        OAWebAPI.Models.ReturnID ReturnValue = new OAWebAPI.Models.ReturnID();
                        ReturnValue.ID = PO.ID;
                        ReturnValue.IDFieldName = PO.IDFieldName;
                        PO.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return Ok(ReturnValue);
                    }
                    PO.Dispose();
                }
            }
            catch (Exception ex)
            {
                Utility.AddError(dataBase, -1, ex.Message, "", "", "CostDriversController", "PutCostDriver",
                                      "JaldaDorWebService", "JaldaDor",
                                      OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // This exit handles a refused token, a failed Update and exceptions. A failed GetByID
            // has already returned its own response.
            ErrorSummary = Utility.CombineErrors(dataBase, Token);
            dataBase.CloseDatabase();
            dataBase.Dispose();
            return BadRequest(ErrorSummary);
        }

        /// <summary>
        /// Deletes a CostDriver item
        /// </summary>
        /// <param name="costDriver">Receive Json Descriptions and Example</param>
        [HttpDelete]
        public async Task<IActionResult> DeleteCostDriver(OAWebAPI.Models.CostDriver costDriver)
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
                if (LogOn.Connect(costDriver.Token, ref dataBase, ref Token))
                {
                    OA_BusinessObject.CostDriver PO = new OA_BusinessObject.CostDriver();

                    // Delete uses only OA_CostDriverID and the token from the request. The other
                    // fields of the model are ignored here.
                    bool Res = PO.Delete(costDriver.OA_CostDriverID, dataBase, false);
                    if (Res)
                    {
                        OAWebAPI.Models.ReturnID ReturnValue = new OAWebAPI.Models.ReturnID();
                        // The ReturnID is built from the ID the object holds after Delete.
                        ReturnValue.ID = PO.ID;
                        ReturnValue.IDFieldName = PO.IDFieldName;
                        PO.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return Ok(ReturnValue);
                    }
                    PO.Dispose();
                }
            }
            catch (Exception ex)
            {
                Utility.AddError(dataBase, -1, ex.Message, "", "", "CostDriversController", "DeleteCostDriver",
                                      "JaldaDorWebService", "JaldaDor",
                                      OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // This is the same error exit as add and update: combine the errors with the token,
            // then close and dispose dataBase.
            ErrorSummary = Utility.CombineErrors(dataBase, Token);
            dataBase.CloseDatabase();
            dataBase.Dispose();
            return BadRequest(ErrorSummary);
        }
    }
}
