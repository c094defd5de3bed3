/*
 * Exposes create, update and delete on one route for rows held by
 * OA_BusinessObject.TrialBalanceAccountsRelations, each action receiving the whole model from the
 * request body. Every action builds a fresh DataBase and passes the request Token to
 * LogOn.Connect, which decides whether work proceeds and fills DB and UserName through ref. The
 * action then runs the business-object call and answers 200 with a ReturnID carrying the record's
 * ID and IDFieldName. A rejected token, a false result or a caught exception falls through to
 * Tools.CombineErrors, which builds the 400 body from DB and UserName. DB is closed and disposed
 * before each response is returned.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// ASP.NET Core replaces [controller] with the class name minus its Controller suffix, so all
    /// three actions share api/TrialBalanceAccountsRelation and are told apart only by HTTP verb;
    /// GroupName files them under Additional tables in the generated API description.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class TrialBalanceAccountsRelationController : ControllerBase
    {
        private readonly ILogger<TrialBalanceAccountsRelationController> _logger;

        public TrialBalanceAccountsRelationController(ILogger<TrialBalanceAccountsRelationController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a record. Under [ApiController] the complex parameter is bound from the request
        /// body, and a model that fails validation is rejected with 400 before this method runs.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostTrialBalanceAccountsRelations(OAWebAPI.Models.TrialBalanceAccountsRelations trialBalanceAccountsRelations)
        {
            OA_BusinessObject.DataBase DB;
            string OAMessage = ""; string Computer = ""; string UserName = ""; int UserID = 0;
            DateTime AttemptStartingTimeStamp = DateTime.MinValue;

            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            // DB is created before the try block so the catch handler and the shared exit after it
            // can always hand it to Tools and close it, even when Connect returns false or throws.
            DB = new OA_BusinessObject.DataBase();
            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn L = new OAWebAPI.Controllers.LogOn();

            try
            {


                // When Connect returns false nothing is written; control skips to the exit after
                // the try block, where CombineErrors reports what is held for DB and UserName.
                if (L.Connect(trialBalanceAccountsRelations.Token, ref DB, ref UserName))
                {

                    OA_BusinessObject.TrialBalanceAccountsRelations oa_TrialBalanceAccountsRelations = new OA_BusinessObject.TrialBalanceAccountsRelations();

                    // AddNew ties the object to DB before any field is assigned; the assignments
                    // and Update below depend on that order.
                    oa_TrialBalanceAccountsRelations.AddNew(DB);

                    // Each incoming field is nullable and copied only when present, so a POST that
                    // omits CorrAccountID leaves that column as AddNew initialised it.
                    if (trialBalanceAccountsRelations.CorrAccountID != null)
                    {
                        oa_TrialBalanceAccountsRelations.CorrAccountID = (int)trialBalanceAccountsRelations.CorrAccountID;
                    }

                    if (trialBalanceAccountsRelations.DebitCredit != null)
                    {
                        oa_TrialBalanceAccountsRelations.DebitCredit = (byte)trialBalanceAccountsRelations.DebitCredit;
                    }

                    if (trialBalanceAccountsRelations.MainAccountID != null)
                    {
                        oa_TrialBalanceAccountsRelations.MainAccountID = (int)trialBalanceAccountsRelations.MainAccountID;
                    }

                    // The boolean from Update alone picks the outcome; on false no message is
                    // added here, so the 400 body holds only what CombineErrors finds for DB and
                    // UserName.
                    bool res = oa_TrialBalanceAccountsRelations.Update();


                    if (res == true)
                    {
                        ReturnID returnID = new ReturnID();
                        // ID and IDFieldName are read after Update, so they carry the values the
                        // object holds once the row has been written.
                        returnID.ID = oa_TrialBalanceAccountsRelations.ID;
                        returnID.IDFieldName = oa_TrialBalanceAccountsRelations.IDFieldName;
                        // The object is disposed before the database it was opened on; this return
                        // skips the shared exit, so this is the whole cleanup for the success
                        // path.
                        oa_TrialBalanceAccountsRelations.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }
                    else
                    {
                        // Only the object is disposed here; DB stays open so CombineErrors can
                        // still use it before it is closed below.
                        oa_TrialBalanceAccountsRelations.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try block, Connect included, becomes an error entry with
                // code -1 and ErrorType_Error against DB, so the caller gets a 400 listing the
                // message instead of an unhandled 500.
                T.AddError(DB, -1, ex.Message, "", "", "TrialBalanceAccountsRelationsController", "PostTrialBalanceAccountsRelations", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // CombineErrors takes DB, so it has to run before CloseDatabase and Dispose. It is
            // reached after a false Connect, a false Update or a caught exception.
            Errors = T.CombineErrors(DB, UserName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);

        }

        /// <summary>
        /// Updates an existing record found by OA_TrialBalanceAccountsRelationsID from the body;
        /// only fields sent as non-null are changed.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutTrialBalanceAccountsRelations(OAWebAPI.Models.TrialBalanceAccountsRelations trialBalanceAccountsRelations)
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


                if (L.Connect(trialBalanceAccountsRelations.Token, ref DB, ref UserName))
                {

                    OA_BusinessObject.TrialBalanceAccountsRelations oa_TrialBalanceAccountsRelations = new OA_BusinessObject.TrialBalanceAccountsRelations();
                    // GetByID loads the stored row into the object before any assignment, so the
                    // copies below overwrite only the supplied fields.
                    bool GetByIDres = oa_TrialBalanceAccountsRelations.GetByID(trialBalanceAccountsRelations.OA_TrialBalanceAccountsRelationsID, DB, false);

                    // A failed lookup is answered at once with its own error list and cleanup, so
                    // Update never runs against an unloaded object.
                    if (GetByIDres == false)
                    {
                        Errors = T.CombineErrors(DB, UserName);
                        oa_TrialBalanceAccountsRelations.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(Errors);
                    }

                    // Same null-skipping copy as in POST, but a skipped field here keeps the value
                    // loaded by GetByID: a body with only MainAccountID set changes only
                    // MainAccountID.
                    if (trialBalanceAccountsRelations.CorrAccountID != null)
                    {
                        oa_TrialBalanceAccountsRelations.CorrAccountID = (int)trialBalanceAccountsRelations.CorrAccountID;
                    }

                    if (trialBalanceAccountsRelations.DebitCredit != null)
                    {
                        oa_TrialBalanceAccountsRelations.DebitCredit = (byte)trialBalanceAccountsRelations.DebitCredit;
                    }

                    if (trialBalanceAccountsRelations.MainAccountID != null)
                    {
                        oa_TrialBalanceAccountsRelations.MainAccountID = (int)trialBalanceAccountsRelations.MainAccountID;
                    }


                    // Reached only after a successful GetByID; a false result drops to the shared
                    // exit after the object is disposed.
                    bool UpdateRes = oa_TrialBalanceAccountsRelations.Update();

                    if (UpdateRes == true)
                    {
                        ReturnID returnID = new ReturnID();
                        returnID.ID = oa_TrialBalanceAccountsRelations.ID;
                        returnID.IDFieldName = oa_TrialBalanceAccountsRelations.IDFieldName;
                        oa_TrialBalanceAccountsRelations.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }
                    else
                    {
                        oa_TrialBalanceAccountsRelations.Dispose();
                    }

                }
            }
            catch (Exception ex)
            {
                T.AddError(DB, -1, ex.Message, "", "", "TrialBalanceAccountsRelationsController", "PutTrialBalanceAccountsRelations", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            Errors = T.CombineErrors(DB, UserName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);

        }

        /// <summary>
        /// Deletes by OA_TrialBalanceAccountsRelationsID; the other model fields are not read. A
        /// body is still needed because the Token travels inside it.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteTrialBalanceAccountsRelations(OAWebAPI.Models.TrialBalanceAccountsRelations trialBalanceAccountsRelations)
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

                if (L.Connect(trialBalanceAccountsRelations.Token, ref DB, ref UserName))
                {
                    OA_BusinessObject.TrialBalanceAccountsRelations oa_TrialBalanceAccountsRelations = new OA_BusinessObject.TrialBalanceAccountsRelations();


                    // Delete is handed the ID and DB directly, with no AddNew or GetByID before
                    // it; the object serves only as the handle for this call.
                    bool DeleteRes = oa_TrialBalanceAccountsRelations.Delete(trialBalanceAccountsRelations.OA_TrialBalanceAccountsRelationsID, DB, false);

                    if (DeleteRes == true)
                    {
                        ReturnID returnID = new ReturnID();
                        // Nothing in this method sets ID or IDFieldName before Delete, so the
                        // response carries whatever the object reports after the call.
                        returnID.ID = oa_TrialBalanceAccountsRelations.ID;
                        returnID.IDFieldName = oa_TrialBalanceAccountsRelations.IDFieldName;
                        oa_TrialBalanceAccountsRelations.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }
                    else
                    {
                        oa_TrialBalanceAccountsRelations.Dispose();
                    }

                }
            }
            catch (Exception ex)
            {
                T.AddError(DB, -1, ex.Message, "", "", "TrialBalanceAccountsRelationsController", "DeleteTrialBalanceAccountsRelations", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a false Connect, a false Delete or a caught exception; errors are
            // gathered while DB is still open.
            Errors = T.CombineErrors(DB, UserName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);

        }


    }
}
