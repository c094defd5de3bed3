/*
 * Creates, updates and deletes trial balance category records, each carrying AccountsID1,
 * AccountsID2 and a Note. Every action opens a DataBase through LogOn.Connect with the request's
 * token and works on an OA_BusinessObject.TrialBalanceCategories. On success it returns a ReturnID
 * naming the affected record. On any failure it falls through to a shared tail that gathers errors
 * with Tools.CombineErrors, closes and disposes the connection, and returns 400. Only fields sent
 * as non-null are copied, so omitted fields keep their stored or initial values.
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
    /// ТРИАЛБЕЛЕНЦИЯ ⇒ Категории
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]

    public class TrialBalanceCategoryController : ControllerBase
    {
        private readonly ILogger<TrialBalanceCategoryController> _logger;

        public TrialBalanceCategoryController(ILogger<TrialBalanceCategoryController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// ТРИАЛБЕЛЕНЦИЯ ⇒ INPUT GROUP ⇒ ТРИАЛБЕЛЕНЦИЯ ⇒ Добавяне на запис
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostTrialBalanceCategories(OAWebAPI.Models.TrialBalanceCategories trialBalanceCategories)
        {
            // db is created just below, outside the try, so both the catch block and the shared
            // tail can use it.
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
                // The ref string named userUID receives whatever Connect writes into it, and it is
                // the string later handed to CombineErrors alongside db.
                if (lg.Connect(trialBalanceCategories.Token, ref db, ref userUID))
                {

                    OA_BusinessObject.TrialBalanceCategories bobj = new OA_BusinessObject.TrialBalanceCategories();
                    // AddNew prepares a new record on db and must come before the property
                    // assignments.
                    bobj.AddNew(db);

                    // AccountsID1 is nullable, and null means the field was omitted. Value is read
                    // only after the null check, so an omitted ID never reaches the business
                    // object.
                    if (trialBalanceCategories.AccountsID1 != null)
                    {
                        bobj.AccountsID1 = trialBalanceCategories.AccountsID1.Value;
                    }
                    if (trialBalanceCategories.AccountsID2 != null)
                    {
                        bobj.AccountsID2 = trialBalanceCategories.AccountsID2.Value;
                    }
                    if (trialBalanceCategories.Note != null)
                    {
                        bobj.Note = trialBalanceCategories.Note;
                    }

                    // A false result sends control through the else branch, which only disposes
                    // bobj. The shared tail then builds the error list from db and userUID.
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
                // The exception message is recorded on db with code -1, and this is the db that
                // CombineErrors receives next.
                t.AddError(db, -1, ex.Message, "", "", "TrialBalanceCategoriesController", "PostTrialBalanceCategories", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Reached when Connect fails, Update returns false or an exception is caught. The
            // connection is closed and disposed here because only the success branch did so
            // earlier.
            ErrorsList = t.CombineErrors(db, userUID);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorsList);
        }

        /// <summary>
        /// ТРИАЛБЕЛЕНЦИЯ ⇒ INPUT GROUP ⇒ ТРИАЛБЕЛЕНЦИЯ ⇒ Корекция на запис
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutTrialBalanceCategories(OAWebAPI.Models.TrialBalanceCategories trialBalanceCategories)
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
                if (lg.Connect(trialBalanceCategories.Token, ref db, ref userUID))
                {

                    OA_BusinessObject.TrialBalanceCategories bobj = new OA_BusinessObject.TrialBalanceCategories();

                    // The record is loaded by OA_TrialBalanceCategoriesID before any change. If
                    // the load fails, the action returns 400 at once with its own cleanup, so the
                    // assignments below only touch a loaded record.
                    bool res = bobj.GetByID(trialBalanceCategories.OA_TrialBalanceCategoriesID, db, false);
                    if (res == false)
                    {
                        ErrorsList = t.CombineErrors(db, userUID);
                        bobj.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(ErrorsList);
                    }
                    // Example: a PUT body with AccountsID1 = 5 and Note omitted sets the first
                    // account to 5. It keeps the loaded note and second account.
                    if (trialBalanceCategories.AccountsID1 != null)
                    {
                        bobj.AccountsID1 = trialBalanceCategories.AccountsID1.Value;
                    }
                    if (trialBalanceCategories.AccountsID2 != null)
                    {
                        bobj.AccountsID2 = trialBalanceCategories.AccountsID2.Value;
                    }
                    if (trialBalanceCategories.Note != null)
                    {
                        bobj.Note = trialBalanceCategories.Note;
                    }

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
                t.AddError(db, -1, ex.Message, "", "", "TrialBalanceCategoriesController", "PutTrialBalanceCategories", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            ErrorsList = t.CombineErrors(db, userUID);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorsList);
        }


        /// <summary>
        /// ТРИАЛБЕЛЕНЦИЯ ⇒ INPUT GROUP ⇒ ТРИАЛБЕЛЕНЦИЯ ⇒ Изтриване на запис
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteTrialBalanceCategories(OAWebAPI.Models.TrialBalanceCategories trialBalanceCategories)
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
                if (lg.Connect(trialBalanceCategories.Token, ref db, ref userUID))
                {

                    bool res;
                    OA_BusinessObject.TrialBalanceCategories bobj = new OA_BusinessObject.TrialBalanceCategories();
                    // Delete works directly from the ID without loading the record first, and the
                    // account and note fields in the body play no part.
                    res = bobj.Delete(trialBalanceCategories.OA_TrialBalanceCategoriesID, db, false);
                    if (res == true)
                    {
                        // The ID reported back is read from bobj after Delete returned true.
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
                t.AddError(db, -1, ex.Message, "", "", "TrialBalanceCategoriesController", "DeleteTrialBalanceCategories", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            ErrorsList = t.CombineErrors(db, userUID);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorsList);
        }
    }
}
