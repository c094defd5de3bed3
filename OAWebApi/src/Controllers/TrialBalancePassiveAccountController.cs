/*
 * Adds, edits and deletes rows of the trial balance passive accounts table through POST, PUT and
 * DELETE actions that all take the same request model. Each action validates the token with
 * LogOn.Connect and works on an OA_BusinessObject.TrialBalancePassiveAccounts instance against the
 * DataBase it opened. On success it returns a ReturnID holding the row's key value and the name of
 * its key field. Any failure (a false result, a rejected token or an exception) ends in the common
 * tail, which collects the errors recorded on db through Tools.CombineErrors and returns them as a
 * 400 response.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using GalmeBex;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// ИЗВАРШВАНЕ ⇒ Пасивни сметки
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]

    public class TrialBalancePassiveAccountController : ControllerBase
    {
        private readonly ILogger<TrialBalancePassiveAccountController> _logger;

        public TrialBalancePassiveAccountController(ILogger<TrialBalancePassiveAccountController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// ИЗВАРШВАНЕ ⇒ ТАБЛИЦИ - INPUT GROUP ⇒ Пасивни сметки ⇒ Добавяне на запис
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostTrialBalancePassiveAccounts(OAWebAPI.Models.TrialBalancePassiveAccounts trialBalancePassiveAccounts)
        {
            DataBase db = null;
            string IPAddress = "";
            string userUID = "";
            string clientInfo = "";
            int SessionID = 0;
            DateTime DateOfService = DateTime.MinValue;
            List<Error> ErrorsList = new List<Error>();


            db = new DataBase();
            Tools t = new Tools();
            LogOn lg = new LogOn();
            try
            {
                // userUID is filled by Connect and later handed to CombineErrors. A false result
                // skips straight to the error tail.
                if (lg.Connect(trialBalancePassiveAccounts.Token, ref db, ref userUID))
                {

                    OA_BusinessObject.TrialBalancePassiveAccounts bobj = new OA_BusinessObject.TrialBalancePassiveAccounts();
                    // AddNew is given db before any property is assigned, and Update below takes
                    // no database argument, so the new row is built and saved through the
                    // connection supplied here.
                    bobj.AddNew(db);

                    // Only fields present in the request are copied, and an omitted field keeps
                    // whatever value AddNew left on the object. OA_AccountsID and SequenceNumber
                    // are nullable in the model and are unwrapped with .Value only after the null
                    // test.
                    if (trialBalancePassiveAccounts.Comment1 != null)
                    {
                        bobj.Comment1 = trialBalancePassiveAccounts.Comment1;
                    }
                    if (trialBalancePassiveAccounts.Comment2 != null)
                    {
                        bobj.Comment2 = trialBalancePassiveAccounts.Comment2;
                    }
                    if (trialBalancePassiveAccounts.OA_AccountsID != null)
                    {
                        bobj.OA_AccountsID = trialBalancePassiveAccounts.OA_AccountsID.Value;
                    }
                    if (trialBalancePassiveAccounts.SequenceNumber != null)
                    {
                        bobj.SequenceNumber = trialBalancePassiveAccounts.SequenceNumber.Value;
                    }

                    // Update reports failure by returning false. The errors it leaves on db are
                    // what the tail returns to the client.
                    bool result = bobj.Update();
                    if (result == true)
                    {
                        // The response carries both the key value and the name of the key field,
                        // read from the object after it was saved.
                        ReturnID returnid = new ReturnID();
                        returnid.ID = bobj.ID;
                        returnid.IDFieldName = bobj.IDFieldName;
                        bobj.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(returnid);
                    }
                    else
                    {
                        bobj.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is added to the errors on db, and the tail returns it
                // together with anything recorded earlier in the request.
                t.AddError(db, -1, ex.Message, "", "", "TrialBalancePassiveAccountsController", "PostTrialBalancePassiveAccounts", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            ErrorsList = t.CombineErrors(db, userUID);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorsList);
        }

        /// <summary>
        /// ИЗВАРШВАНЕ ⇒ ТАБЛИЦИ - INPUT GROUP ⇒ Пасивни сметки ⇒ Корекция на запис
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutTrialBalancePassiveAccounts(OAWebAPI.Models.TrialBalancePassiveAccounts trialBalancePassiveAccounts)
        {
            DataBase db = null;
            string IPAddress = "";
            string userUID = "";
            string clientInfo = "";
            DateTime DateOfService = DateTime.MinValue;
            List<Error> ErrorsList = new List<Error>();

            db = new DataBase();
            Tools t = new Tools();
            LogOn lg = new LogOn();
            try
            {
                if (lg.Connect(trialBalancePassiveAccounts.Token, ref db, ref userUID))
                {

                    OA_BusinessObject.TrialBalancePassiveAccounts bobj = new OA_BusinessObject.TrialBalancePassiveAccounts();

                    // The row to edit is loaded first by OA_TrialBalanceAccountsID. When GetByID
                    // returns false the method returns the recorded errors at once, so the
                    // assignments below never run on an object that was not loaded.
                    bool res = bobj.GetByID(trialBalancePassiveAccounts.OA_TrialBalanceAccountsID, db, false);
                    if (res == false)
                    {
                        ErrorsList = t.CombineErrors(db, userUID);
                        bobj.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(ErrorsList);
                    }
                    // Null request fields leave the loaded values in place. For example, a PUT
                    // carrying only Comment1 changes just that column and keeps the other three as
                    // stored.
                    if (trialBalancePassiveAccounts.Comment1 != null)
                    {
                        bobj.Comment1 = trialBalancePassiveAccounts.Comment1;
                    }
                    if (trialBalancePassiveAccounts.Comment2 != null)
                    {
                        bobj.Comment2 = trialBalancePassiveAccounts.Comment2;
                    }
                    if (trialBalancePassiveAccounts.OA_AccountsID != null)
                    {
                        bobj.OA_AccountsID = trialBalancePassiveAccounts.OA_AccountsID.Value;
                    }
                    if (trialBalancePassiveAccounts.SequenceNumber != null)
                    {
                        bobj.SequenceNumber = trialBalancePassiveAccounts.SequenceNumber.Value;
                    }

                    // Update saves the edited row, and on success that same row's key is sent
                    // back.
                    bool result = bobj.Update();
                    if (result == true)
                    {
                        ReturnID returnid = new ReturnID();
                        returnid.ID = bobj.ID;
                        returnid.IDFieldName = bobj.IDFieldName;
                        bobj.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(returnid);
                    }
                    else
                    {
                        bobj.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                t.AddError(db, -1, ex.Message, "", "", "TrialBalancePassiveAccountsController", "PutTrialBalancePassiveAccounts", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            ErrorsList = t.CombineErrors(db, userUID);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorsList);
        }


        /// <summary>
        /// ИЗВАРШВАНЕ ⇒ ТАБЛИЦИ - INPUT GROUP ⇒ Пасивни сметки ⇒ Изтриване на запис
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteTrialBalancePassiveAccounts(OAWebAPI.Models.TrialBalancePassiveAccounts trialBalancePassiveAccounts)
        {
            DataBase db = null;
            string IPAddress = "";
            string userUID = "";
            string clientInfo = "";
            DateTime DateOfService = DateTime.MinValue;
            List<Error> ErrorsList = new List<Error>();


            db = new DataBase();
            Tools t = new Tools();
            LogOn lg = new LogOn();
            try
            {
                if (lg.Connect(trialBalancePassiveAccounts.Token, ref db, ref userUID))
                {

                    bool res;
                    OA_BusinessObject.TrialBalancePassiveAccounts bobj = new OA_BusinessObject.TrialBalancePassiveAccounts();
                    // Delete receives the key and db directly, with no prior GetByID. The response
                    // still reads ID and IDFieldName from bobj after the call.
                    res = bobj.Delete(trialBalancePassiveAccounts.OA_TrialBalanceAccountsID, db, false);
                    if (res == true)
                    {
                        ReturnID returnid = new ReturnID();
                        returnid.ID = bobj.ID;
                        returnid.IDFieldName = bobj.IDFieldName;
                        bobj.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(returnid);
                    }
                    else
                    {
                        bobj.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                t.AddError(db, -1, ex.Message, "", "", "TrialBalancePassiveAccountsController", "DeleteTrialBalancePassiveAccounts", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            ErrorsList = t.CombineErrors(db, userUID);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorsList);
        }
    }
}
