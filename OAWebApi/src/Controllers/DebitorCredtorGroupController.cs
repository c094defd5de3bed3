/*
 * Creates, renames and deletes debitor/creditor groups through POST, PUT and DELETE requests on
 * one route. Each action opens the DataBase through LogOn.Connect with the request token and works
 * on a DebitorCreditorGroup business object. On success it returns a ReturnID holding the record
 * id and the name of its id field. Any failure logs its errors on the DataBase. The errors for the
 * session are then combined and returned with 400, and the DataBase is closed and disposed on
 * every return shown.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Models;
using LogOn = OAWebAPI.Controllers.LogOn;
using Tools = OAWebAPI.Controllers.Tools;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class DebitorCredtorGroupController : ControllerBase
    {
        private readonly ILogger<DebitorCredtorGroupController> _logger;
        public DebitorCredtorGroupController(ILogger<DebitorCredtorGroupController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult> PostDebitorCredtorGroup(OAWebAPI.Models.DebitorCredtorGroupAdd debitorCredtorGroup)
        {
            OA_BusinessObject.DataBase DB;
            String clientIP = "";
            String DB_ID = "";
            String sessionID = "";
            int logRowsCount = 0;
            System.DateTime logTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> errors = new List<OAWebAPI.Models.Error>();
            DB = new OA_BusinessObject.DataBase();

            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LG = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (LG.Connect(debitorCredtorGroup.Token, ref DB, ref sessionID))
                {
                    DebitorCreditorGroup lD = new DebitorCreditorGroup();
                    // AddNew must run before Name is set, because it attaches the object to DB and
                    // starts the new record that Update later saves.
                    lD.AddNew(DB);

                    #region Name
                    // A null name leaves the value that AddNew set up, so a group can be created
                    // without a name in the request.
                    if (debitorCredtorGroup.Name != null)
                    {
                        lD.Name = debitorCredtorGroup.Name;
                    }
                    #endregion Name

                    // If Update returns false, the object is disposed and control reaches the
                    // tail, which reports whatever errors the save logged on DB.
                    if (lD.Update())
                    {
                        OAWebAPI.Models.ReturnID lRet = new OAWebAPI.Models.ReturnID();
                        lRet.ID = lD.ID;
                        // IDFieldName goes back with the id so the caller can tell which key
                        // column the id belongs to.
                        lRet.IDFieldName = lD.IDFieldName;

                        #region Dispose() & NULL lD      
                        lD.Dispose();
                        #endregion Dispose() & NULL lD 

                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(lRet);
                    }
                    #region Dispose() & NULL US
                    lD.Dispose();
                    #endregion Dispose() & NULL US
                }
            }
            catch (Exception exc)
            {
                T.AddError(DB, -1, exc.Message, "", "", "DebitorCreditorGroupsController", "PostDebitorCreditorGroup", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            errors = T.CombineErrors(DB, sessionID);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(errors);
        }

        [HttpPut]
        public async Task<IActionResult> PutDebitorCredtorGroup(OAWebAPI.Models.DebitorCredtorGroupUpdate debitorCredtorGroup)
        {
            OA_BusinessObject.DataBase DB;
            String clientIP = "";
            String DB_ID = "";
            String sessionID = "";
            System.DateTime logTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> errors = new List<OAWebAPI.Models.Error>();
            DB = new OA_BusinessObject.DataBase();

            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LG = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (LG.Connect(debitorCredtorGroup.Token, ref DB, ref sessionID))
                {
                    DebitorCreditorGroup lD = new DebitorCreditorGroup();
                    // If the id is not found or cannot be loaded, the method returns at once with
                    // the errors logged so far, without trying to save.
                    Boolean lOK = lD.GetByID(debitorCredtorGroup.OA_DebitorCreditorGroupID, DB, false);

                    if (!lOK)
                    {
                        errors = T.CombineErrors(DB, sessionID);

                        #region Dispose() & NULL lD      
                        lD.Dispose();
                        #endregion Dispose() & NULL lD 

                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(errors);
                    }

                    #region Name
                    // A null name means the stored name is kept; only a non-null value replaces it
                    // before Update.
                    if (debitorCredtorGroup.Name != null)
                    {
                        lD.Name = debitorCredtorGroup.Name;
                    }
                    #endregion Name

                    // A failed save is disposed in the else branch and then handled by the tail,
                    // like a failed connect or an exception.
                    if (lD.Update())
                    {
                        OAWebAPI.Models.ReturnID lRet = new OAWebAPI.Models.ReturnID();
                        lRet.ID = lD.ID;
                        lRet.IDFieldName = lD.IDFieldName;

                        #region Dispose() & NULL lD      
                        lD.Dispose();
                        #endregion Dispose() & NULL lD 

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(lRet);
                    }
                    else
                    {
                        #region Dispose() & NULL lD      
                        lD.Dispose();
                        #endregion Dispose() & NULL lD 
                    }
                }
            }
            catch (Exception exc)
            {
                T.AddError(DB, -1, exc.Message, "", "", "DebitorCreditorGroupsController", "PutDebitorCreditorGroup", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            errors = T.CombineErrors(DB, sessionID);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(errors);
        }

        [HttpDelete]
        public async Task<IActionResult> DeleteDebitorCredtorGroup(OAWebAPI.Models.DebitorCredtorGroupDelete debitorCredtorGroup)
        {
            OA_BusinessObject.DataBase DB;
            String clientIP = "";
            String DB_ID = "";
            String sessionID = "";
            System.DateTime logTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> errors = new List<OAWebAPI.Models.Error>();
            DB = new OA_BusinessObject.DataBase();

            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LG = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (LG.Connect(debitorCredtorGroup.Token, ref DB, ref sessionID))
                {
                    DebitorCreditorGroup lD = new DebitorCreditorGroup();
                    // Delete loads and removes the record in one call, so no separate GetByID step
                    // is needed here.
                    Boolean lOK = lD.Delete(debitorCredtorGroup.OA_DebitorCreditorGroupID, DB, false);

                    if (lOK)
                    {
                        OAWebAPI.Models.ReturnID lRet = new OAWebAPI.Models.ReturnID();
                        lRet.ID = lD.ID;
                        lRet.IDFieldName = lD.IDFieldName;

                        #region Dispose() & NULL lD      
                        lD.Dispose();
                        #endregion Dispose() & NULL lD 

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(lRet);
                    }
                    else
                    {
                        #region Dispose() & NULL lD      
                        lD.Dispose();
                        #endregion Dispose() & NULL lD 
                    }
                }
            }
            catch (Exception exc)
            {
                // The strings after the message name the controller and action under which the
                // error is recorded on DB.
                T.AddError(DB, -1, exc.Message, "", "", "DebitorCreditorGroupsController", "DeleteDebitorCreditorGroup", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed connect, a failed delete or an exception; all errors logged
            // on DB for the session go back with 400.
            errors = T.CombineErrors(DB, sessionID);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(errors);
        }
    }
}
