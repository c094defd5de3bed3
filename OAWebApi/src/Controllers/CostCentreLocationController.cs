/*
 * Exposes add (POST), update (PUT) and delete (DELETE) for CostCentreLocations records. Each
 * action creates its own DataBase object, checks the request token through LogOn.Connect, and then
 * drives a CostCentreLocations business object. Add calls AddNew then Update, update calls GetByID
 * then Update, and delete calls Delete. On success an action returns a ReturnID holding the
 * record's ID and ID field name. On failure, the errors gathered on the DataBase object are
 * combined with the token into a BadRequest body. Every path closes and disposes the database
 * before it returns.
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
    /// Perform Create, Update and Delete functions on DataBase Table CostCentreLocation
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CostCentreLocationController : ControllerBase
    {
        private readonly ILogger<CostCentreLocationController> _logger;

        /// <summary>
        /// Create a CostCentreLocationController
        /// </summary>
        public CostCentreLocationController(ILogger<CostCentreLocationController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Add a CostCentreLocation item
        /// </summary>
        /// <param name="CostCentreLocation">Receive Json DataADD Description and Example</param>
        /// <returns>Returns the ID of the new record</returns>
        [HttpPost]
        public async Task<ActionResult>
            PostCostCentreLocation(OAWebAPI.Models.CostCentreLocationAdd CostCentreLocation)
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
                // Connect may replace db and Token through their ref parameters. When it returns
                // false, nothing is written and the action ends in the shared error block.
                if (LogOn.Connect(CostCentreLocation.Token, ref db, ref Token))
                {
                    OA_BusinessObject.CostCentreLocations CCL = new OA_BusinessObject.CostCentreLocations();
                    // AddNew receives db and runs before any field is set, so the assignments
                    // below land on the record that Update later writes.
                    CCL.AddNew(db);

                    // Only fields present in the request are copied. A field that is left out or
                    // sent as null keeps whatever value AddNew gave it.
                    if (CostCentreLocation.CostCentre != null)
                    {
                        CCL.CostCentre = CostCentreLocation.CostCentre;
                    }

                    if (CostCentreLocation.OA_CostCentreID != null)
                    {
                        // The cast unwraps the nullable request value, which the check above has
                        // already excluded as null. For example, 12 in the JSON becomes
                        // CCL.OA_CostCentreID = 12.
                        CCL.OA_CostCentreID = (int)CostCentreLocation.OA_CostCentreID;
                    }

                    if (CostCentreLocation.Location != null)
                    {
                        CCL.Location = CostCentreLocation.Location;
                    }

                    if (CostCentreLocation.Comment != null)
                    {
                        CCL.Comment = CostCentreLocation.Comment;
                    }

                    // If Update returns false, the success branch is skipped. CCL is disposed, and
                    // the shared block reports what db has collected.
                    bool RetVal = CCL.Update();

                    if (RetVal)
                    {
                        OAWebAPI.Models.ReturnID ReturnValue = new OAWebAPI.Models.ReturnID();
                        // The ID and key field name are read after Update, so the caller receives
                        // the values the object holds once the record is saved.
                        ReturnValue.ID = CCL.ID;
                        ReturnValue.IDFieldName = CCL.IDFieldName;
                        CCL.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(ReturnValue);
                    }
                    CCL.Dispose();
                }
            }
            catch (Exception ex)
            {
                // An exception is logged on db with code -1, so it reaches the caller through
                // CombineErrors like any other error.
                Utility.AddError(db, -1, ex.Message, "", "", "CostCentreLocationsController", "PostCostCentreLocation",
                                      "JaldaDorWebService", "JaldaDor",
                                      OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Reached when Connect refuses the token, when Update fails, or after an exception.
            // The errors are combined before db is closed.
            ErrorSummary = Utility.CombineErrors(db, Token);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorSummary);
        }

        /// <summary>
        /// Update a CostCentreLocation item
        /// </summary>
        /// <param name="CostCentreLocation">Receive Json DataUPDATE Description and Example</param>
        [HttpPut]
        public async Task<IActionResult> PutCostCentreLocation(OAWebAPI.Models.CostCentreLocationUpdate CostCentreLocation)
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
                if (LogOn.Connect(CostCentreLocation.Token, ref db, ref Token))
                {
                    OA_BusinessObject.CostCentreLocations CCL = new OA_BusinessObject.CostCentreLocations();

                    // The existing row is loaded first, so the assignments below change only the
                    // fields the request names. If loading fails, the action returns at once
                    // without calling Update, and the errors come from db.
                    bool Res = CCL.GetByID(CostCentreLocation.OA_CostCentreLocationsID, db, false);
                    if (!Res)
                    {
                        ErrorSummary = Utility.CombineErrors(db, Token);
                        CCL.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(ErrorSummary);
                    }

                    // This is a partial update. With OA_CostCentreID = 7 and Location omitted,
                    // only OA_CostCentreID changes to 7, and Location keeps its stored value.
                    if (CostCentreLocation.CostCentre != null)
                    {
                        CCL.CostCentre = CostCentreLocation.CostCentre;
                    }

                    if (CostCentreLocation.OA_CostCentreID != null)
                    {
                        CCL.OA_CostCentreID = (int)CostCentreLocation.OA_CostCentreID;
                    }

                    if (CostCentreLocation.Location != null)
                    {
                        CCL.Location = CostCentreLocation.Location;
                    }

                    if (CostCentreLocation.Comment != null)
                    {
                        CCL.Comment = CostCentreLocation.Comment;
                    }

                    // Update saves the loaded row with the request's changes applied. A false
                    // result falls through to the shared error block.
                    bool RetVal = CCL.Update();

                    if (RetVal)
                    {
                        OAWebAPI.Models.ReturnID ReturnValue = new OAWebAPI.Models.ReturnID();
                        // The response echoes the updated record's ID and its key field name, in
                        // the same shape that add returns.
                        ReturnValue.ID = CCL.ID;
                        ReturnValue.IDFieldName = CCL.IDFieldName;
                        CCL.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(ReturnValue);
                    }
                    CCL.Dispose();
                }
            }
            catch (Exception ex)
            {
                Utility.AddError(db, -1, ex.Message, "", "", "CostCentreLocationsController", "PutCostCentreLocation",
                                      "JaldaDorWebService", "JaldaDor",
                                      OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Failure of Connect, a failed Update, or an exception all lead here. A failed GetByID
            // does not, because it has already returned its own BadRequest.
            ErrorSummary = Utility.CombineErrors(db, Token);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorSummary);
        }

        /// <summary>
        /// Delete a CostCentreLocation item
        /// </summary>
        /// <param name="CostCentreLocation">Receive Json Descriptions and Example</param>
        [HttpDelete]
        public async Task<IActionResult> DeleteCostCentreLocation(OAWebAPI.Models.CostCentreLocationDelete CostCentreLocation)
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
                if (LogOn.Connect(CostCentreLocation.Token, ref db, ref Token))
                {
                    OA_BusinessObject.CostCentreLocations CCL = new OA_BusinessObject.CostCentreLocations();

                    // Delete receives the record ID and db directly, so no prior GetByID call is
                    // needed.
                    bool RetVal = CCL.Delete(CostCentreLocation.OA_CostCentreLocationsID, db, false);
                    if (RetVal)
                    {
                        OAWebAPI.Models.ReturnID ReturnValue = new OAWebAPI.Models.ReturnID();
                        // The ReturnID is filled from whatever ID the object holds after Delete.
                        ReturnValue.ID = CCL.ID;
                        ReturnValue.IDFieldName = CCL.IDFieldName;
                        CCL.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(ReturnValue);
                    }
                    CCL.Dispose();
                }
            }
            catch (Exception ex)
            {
                Utility.AddError(db, -1, ex.Message, "", "", "CostCentreLocationsController", "DeleteCostCentreLocation",
                                      "JaldaDorWebService", "JaldaDor",
                                      OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // This is the same error exit as the other actions: errors are combined with the
            // token, then db is closed and disposed.
            ErrorSummary = Utility.CombineErrors(db, Token);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorSummary);
        }
    }
}
