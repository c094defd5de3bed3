/*
 * Exposes create, update and delete on one route for rows held by
 * OA_BusinessObject.TrialBalanceActiveAccounts. Each action receives the full model from the body,
 * creates its own DataBase and gates the work on LogOn.Connect, which takes the model's Token and
 * fills DB and UserName by ref. A successful Update or Delete returns 200 with a ReturnID of the
 * record's ID and IDFieldName. Failure of any step, or an exception logged through Tools.AddError,
 * leads to a 400 whose list Tools.CombineErrors assembles from DB and UserName, and DB is closed
 * and disposed before either response.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/TrialBalanceActiveAccount for all three actions, which differ only
    /// by HTTP verb; GroupName lists them under Additional tables in the API description.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class TrialBalanceActiveAccountController : ControllerBase
    {
        private readonly ILogger<TrialBalanceActiveAccountController> _logger;

        public TrialBalanceActiveAccountController(ILogger<TrialBalanceActiveAccountController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a record from the request body; the response is the new record's ReturnID or the
        /// error list.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostTrialBalanceActiveAccounts(OAWebAPI.Models.TrialBalanceActiveAccounts trialBalanceActiveAccounts)
        {
            OA_BusinessObject.DataBase DB;
            string OAMessage = ""; string Computer = ""; string UserName = ""; int UserID = 0;
            DateTime AttemptStartingTimeStamp = DateTime.MinValue;

            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            // Built outside the try block so that every exit, including the catch path, has a DB
            // to pass to Tools and to close.
            DB = new OA_BusinessObject.DataBase();
            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn L = new OAWebAPI.Controllers.LogOn();

            try
            {


                // A false result skips all business work; the request then ends in the shared 400
                // exit after the try block.
                if (L.Connect(trialBalanceActiveAccounts.Token, ref DB, ref UserName))
                {

                    OA_BusinessObject.TrialBalanceActiveAccounts oa_TrialBalanceActiveAccounts = new OA_BusinessObject.TrialBalanceActiveAccounts();

                    // AddNew must precede the assignments: it binds the object to DB so the fields
                    // set below belong to the row that Update then writes.
                    oa_TrialBalanceActiveAccounts.AddNew(DB);

                    // Strings are copied only when not null, so an empty Comment1 is stored as
                    // empty while an omitted Comment1 keeps its AddNew default.
                    if (trialBalanceActiveAccounts.Comment1 != null)
                    {
                        oa_TrialBalanceActiveAccounts.Comment1 = trialBalanceActiveAccounts.Comment1;
                    }

                    if (trialBalanceActiveAccounts.Comment2 != null)
                    {
                        oa_TrialBalanceActiveAccounts.Comment2 = trialBalanceActiveAccounts.Comment2;
                    }

                    // OA_AccountsID and SequenceNumber are nullable in the model and cast to int
                    // only after the null check, so the cast cannot throw.
                    if (trialBalanceActiveAccounts.OA_AccountsID != null)
                    {
                        oa_TrialBalanceActiveAccounts.OA_AccountsID = (int)trialBalanceActiveAccounts.OA_AccountsID;
                    }

                    if (trialBalanceActiveAccounts.SequenceNumber != null)
                    {
                        oa_TrialBalanceActiveAccounts.SequenceNumber = (int)trialBalanceActiveAccounts.SequenceNumber;
                    }

                    // Only the boolean result is checked; on false the object is disposed and the
                    // shared exit reports the errors gathered for DB and UserName.
                    bool res = oa_TrialBalanceActiveAccounts.Update();


                    if (res == true)
                    {
                        ReturnID returnID = new ReturnID();
                        // ID and IDFieldName are taken after Update, when the object holds the
                        // values for the written row.
                        returnID.ID = oa_TrialBalanceActiveAccounts.ID;
                        returnID.IDFieldName = oa_TrialBalanceActiveAccounts.IDFieldName;
                        // The success path returns here and bypasses the shared exit, so it
                        // disposes the object and closes DB itself.
                        oa_TrialBalanceActiveAccounts.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }
                    else
                    {
                        oa_TrialBalanceActiveAccounts.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Turns any exception in the try block into an entry with code -1 and
                // ErrorType_Error, keeping the response a 400 with a message instead of a 500.
                T.AddError(DB, -1, ex.Message, "", "", "TrialBalanceActiveAccountsController", "PostTrialBalanceActiveAccounts", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Must run before DB is closed because it is given DB; covers a false Connect, a false
            // Update and a caught exception.
            Errors = T.CombineErrors(DB, UserName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);

        }

        /// <summary>
        /// Updates the record whose key is OA_TrialBalanceAccountsID; OA_AccountsID in the same
        /// body is an ordinary field that may be changed, not the lookup key.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutTrialBalanceActiveAccounts(OAWebAPI.Models.TrialBalanceActiveAccounts trialBalanceActiveAccounts)
        {
            OA_BusinessObject.DataBase DB;
            string OAMessage = ""; string Computer = ""; string UserName = "";
            DateTime AttemptStartingTimeStamp = DateTime.MinValue;

            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();


            DB = new OA_BusinessObject.DataBase();
            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn L = new OAWebAPI.Controllers.LogOn();

            try
            {


                if (L.Connect(trialBalanceActiveAccounts.Token, ref DB, ref UserName))
                {

                    OA_BusinessObject.TrialBalanceActiveAccounts oa_TrialBalanceActiveAccounts = new OA_BusinessObject.TrialBalanceActiveAccounts();
                    // Loading first means the null-skipped fields below keep their stored values,
                    // giving partial updates.
                    bool GetByIDres = oa_TrialBalanceActiveAccounts.GetByID(trialBalanceActiveAccounts.OA_TrialBalanceAccountsID, DB, false);

                    // The failed lookup has its own exit, so Update is never called on an object
                    // that GetByID did not fill.
                    if (GetByIDres == false)
                    {
                        Errors = T.CombineErrors(DB, UserName);
                        oa_TrialBalanceActiveAccounts.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(Errors);
                    }

                    // Sending Comment1 as an empty string clears it, while leaving it out keeps
                    // what GetByID loaded.
                    if (trialBalanceActiveAccounts.Comment1 != null)
                    {
                        oa_TrialBalanceActiveAccounts.Comment1 = trialBalanceActiveAccounts.Comment1;
                    }

                    if (trialBalanceActiveAccounts.Comment2 != null)
                    {
                        oa_TrialBalanceActiveAccounts.Comment2 = trialBalanceActiveAccounts.Comment2;
                    }

                    if (trialBalanceActiveAccounts.OA_AccountsID != null)
                    {
                        oa_TrialBalanceActiveAccounts.OA_AccountsID = (int)trialBalanceActiveAccounts.OA_AccountsID;
                    }

                    if (trialBalanceActiveAccounts.SequenceNumber != null)
                    {
                        oa_TrialBalanceActiveAccounts.SequenceNumber = (int)trialBalanceActiveAccounts.SequenceNumber;
                    }

                    // Reached only after a successful load; a false result is reported through the
                    // shared exit after the object is disposed.
                    bool UpdateRes = oa_TrialBalanceActiveAccounts.Update();

                    if (UpdateRes == true)
                    {
                        ReturnID returnID = new ReturnID();
                        returnID.ID = oa_TrialBalanceActiveAccounts.ID;
                        returnID.IDFieldName = oa_TrialBalanceActiveAccounts.IDFieldName;
                        oa_TrialBalanceActiveAccounts.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }
                    else
                    {
                        oa_TrialBalanceActiveAccounts.Dispose();
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs the exception against DB with code -1 so the shared exit returns it in the
                // 400 list.
                T.AddError(DB, -1, ex.Message, "", "", "TrialBalanceActiveAccountsController", "PutTrialBalanceActiveAccounts", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            Errors = T.CombineErrors(DB, UserName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);

        }

        /// <summary>
        /// Deletes by OA_TrialBalanceAccountsID; the other fields of the body are not read, but the
        /// body still carries the Token.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteTrialBalanceActiveAccounts(OAWebAPI.Models.TrialBalanceActiveAccounts trialBalanceActiveAccounts)
        {
            OA_BusinessObject.DataBase DB;
            string OAMessage = ""; string Computer = ""; string UserName = "";
            DateTime AttemptStartingTimeStamp = DateTime.MinValue;

            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();


            DB = new OA_BusinessObject.DataBase();
            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn L = new OAWebAPI.Controllers.LogOn();

            try
            {

                if (L.Connect(trialBalanceActiveAccounts.Token, ref DB, ref UserName))
                {
                    OA_BusinessObject.TrialBalanceActiveAccounts oa_TrialBalanceActiveAccounts = new OA_BusinessObject.TrialBalanceActiveAccounts();


                    // Called without AddNew or GetByID, so the object is only the handle that
                    // carries the key and DB into Delete.
                    bool DeleteRes = oa_TrialBalanceActiveAccounts.Delete(trialBalanceActiveAccounts.OA_TrialBalanceAccountsID, DB, false);

                    if (DeleteRes == true)
                    {
                        ReturnID returnID = new ReturnID();
                        // Nothing in this method sets these before Delete; the response holds
                        // whatever the object reports afterward.
                        returnID.ID = oa_TrialBalanceActiveAccounts.ID;
                        returnID.IDFieldName = oa_TrialBalanceActiveAccounts.IDFieldName;
                        oa_TrialBalanceActiveAccounts.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }
                    else
                    {
                        oa_TrialBalanceActiveAccounts.Dispose();
                    }

                }
            }
            catch (Exception ex)
            {
                T.AddError(DB, -1, ex.Message, "", "", "TrialBalanceActiveAccountsController", "DeleteTrialBalanceActiveAccounts", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a false Connect, a false Delete or a caught exception, while DB is
            // still open.
            Errors = T.CombineErrors(DB, UserName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);

        }


    }
}
