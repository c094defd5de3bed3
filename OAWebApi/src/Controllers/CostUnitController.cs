/*
 * Creates, updates and deletes cost units over HTTP at api/CostUnit, with POST, PUT and DELETE
 * each handled by its own action. Every action follows the same sequence: build a fresh DataBase,
 * log on with the request token through LogOn.Connect, work on a CostUnit business object, then
 * close and dispose the database before answering. Success returns 200 with a ReturnID holding the
 * record's ID and ID field name. Any failure, including a failed log-on, a false result from the
 * business object or a caught exception, ends in 400 with the error list that Tools.CombineErrors
 * builds from the database.
 */
namespace OAWebAPI.Controllers
{
    using OAWebAPI.Controllers;
    using OAWebAPI.Models;
    using OAWebAPI.Models;
    using OA_BusinessObject;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// The [controller] token takes the class name without its Controller suffix, so all three
    /// actions share the route api/CostUnit and differ only by HTTP verb; with [ApiController],
    /// complex parameters bind from the request body and an invalid model is answered with 400
    /// before the action runs.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CostUnitController : ControllerBase
    {
        /// <summary>
        /// Set once from ASP.NET Core dependency injection in the constructor.
        /// </summary>
        private readonly ILogger<CostUnitController> _logger;

        public CostUnitController(ILogger<CostUnitController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult> PostCostUnit(CostUnitAdd costUnit)
        {
            // Each request gets its own DataBase, and it is passed by ref to Connect, so the
            // instance closed at the end is whatever Connect left in this variable.
            DataBase db;
            string logId = "";
            string error = "";
            // Filled by Connect through ref and later handed to CombineErrors together with db
            // when the error response is built.
            string aut_token = "";
            int parentID = 0;
            DateTime dbObjectMaxDate;
            bool ddlIsOk;

            List<Error> returnErrorsList = new List<Error>();

            // Fill db object
            db = new DataBase();

            // Initialize classes
            Tools tools = new Tools();
            LogOn login = new LogOn();

            // A false return from Connect skips the whole body and falls through to the shared
            // error response below, so a failed log-on surfaces as 400 with the errors
            // CombineErrors collects.
            try
            {
                // Connect
                if (login.Connect(costUnit.Token, ref db, ref aut_token))
                {
                    CostUnit newCostUnit = new CostUnit();
                    // A missing ParentID leaves parentID at 0, so a body without ParentID results
                    // in the call AddNew(0, db).
                    if (costUnit.ParentID != null)
                    {
                        parentID = costUnit.ParentID.Value;
                    }
                    // AddNew runs before any field is assigned, so the name and comment set next
                    // land on the object it prepared.
                    newCostUnit.AddNew(parentID, db);

                    // Fill Values
                    if (costUnit.Comment != null)
                    {
                        newCostUnit.CostUnitComment = costUnit.Comment;
                    }
                    if (costUnit.Name != null)
                    {
                        newCostUnit.CostUnitName = costUnit.Name;
                    }

                    // Save
                    ddlIsOk = newCostUnit.Update();

                    if (ddlIsOk == true)
                    {
                        // ID and IDFieldName are copied into the response before Dispose, because
                        // they are read from the business object.
                        ReturnID postResult = new ReturnID() { ID = newCostUnit.ID, IDFieldName = newCostUnit.IDFieldName };

                        // Clean
                        newCostUnit.Dispose();

                        // The early return on success means the shared cleanup at the end of the
                        // method is not reached, so the database is closed and disposed here
                        // instead.
                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(postResult);
                    }

                    // Clean
                    newCostUnit.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown; the message is stored through AddError against db
                // so that CombineErrors below includes it in the 400 response.
                tools.AddError(db, -1, ex.Message, "", "", "CostUnitsController", "PostCostUnit", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Every failing path converges here: failed log-on, failed Update and caught
            // exceptions all return the combined error list.
            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }

        [HttpPut]
        public async Task<IActionResult> PutCostUnit(CostUnitUpdate costUnit)
        {
            DataBase db;
            string logId = "";
            string error = "";
            string aut_token = "";
            DateTime dbObjectMaxDate;
            bool ddlIsOk;

            List<Error> returnErrorsList = new List<Error>();

            // Fill db object
            db = new DataBase();

            // Initialize classes
            Tools tools = new Tools();
            LogOn login = new LogOn();

            // Connect
            try
            {
                if (login.Connect(costUnit.Token, ref db, ref aut_token))
                {
                    // Search in data base
                    CostUnit dbCostUnit = new CostUnit();
                    // GetByID loads the existing record; when it fails, the method answers 400 at
                    // once, before any field is touched.
                    ddlIsOk = dbCostUnit.GetByID(costUnit.OA_CostUnitID, db);
                    if (ddlIsOk == false)
                    {
                        returnErrorsList = tools.CombineErrors(db, aut_token);

                        // Clean
                        dbCostUnit.Dispose();

                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(returnErrorsList);
                    }

                    // Fill db Values
                    if (costUnit.Comment != null)
                    {
                        dbCostUnit.CostUnitComment = costUnit.Comment;
                    }
                    if (costUnit.Name != null)
                    {
                        dbCostUnit.CostUnitName = costUnit.Name;
                    }
                    if (costUnit.ParentID != null)
                    {
                        // Unlike POST, where the parent is given to AddNew, here the parent is
                        // changed by setting CostUnitParentID on the loaded object.
                        dbCostUnit.CostUnitParentID = costUnit.ParentID.Value;
                    }

                    // Save
                    ddlIsOk = dbCostUnit.Update();

                    if (ddlIsOk == true)
                    {
                        ReturnID putResult = new ReturnID() { ID = dbCostUnit.ID, IDFieldName = dbCostUnit.IDFieldName };

                        // Clean
                        dbCostUnit.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(putResult);
                    }

                    // Clean
                    dbCostUnit.Dispose();
                }
            }
            catch (Exception ex)
            {
                tools.AddError(db, -1, ex.Message, "", "", "CostUnitsController", "PutCostUnit", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }

        [HttpDelete]
        public async Task<IActionResult> DeleteCostUnit(CostUnitDelete costUnit)
        {
            DataBase db;
            string logId = "";
            string error = "";
            string aut_token = "";
            DateTime dbObjectMaxDate;
            bool ddlIsOk;

            List<Error> returnErrorsList = new List<Error>();

            // Fill db object
            db = new DataBase();

            // Initialize classes
            Tools tools = new Tools();
            LogOn login = new LogOn();

            // Connect
            try
            {
                if (login.Connect(costUnit.Token, ref db, ref aut_token))
                {
                    // Search in data base
                    CostUnit dbCostUnit = new CostUnit();
                    // Delete takes the ID and db directly, with no GetByID first; the ID and
                    // IDFieldName returned are read from the object after Delete succeeds.
                    ddlIsOk = dbCostUnit.Delete(costUnit.OA_CostUnitID, db);
                    if (ddlIsOk == true)
                    {
                        ReturnID deleteResult = new ReturnID() { ID = dbCostUnit.ID, IDFieldName = dbCostUnit.IDFieldName };

                        // Clean
                        dbCostUnit.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(deleteResult);
                    }

                    // Clean
                    dbCostUnit.Dispose();
                }
            }
            catch (Exception ex)
            {
                tools.AddError(db, -1, ex.Message, "", "", "CostUnitsController", "DeleteCostUnit", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // A false result from Delete or a caught exception ends here with the combined errors
            // and 400.
            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }
    }
}
