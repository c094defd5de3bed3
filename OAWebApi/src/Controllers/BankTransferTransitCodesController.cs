/*
 * Creates, updates and deletes bank transfer transit code records through POST, PUT and DELETE on
 * one route. Each action first checks the token carried in the request body with LogOn.Connect,
 * which also fills in the DataBase connection and a string that is later handed to
 * Tools.CombineErrors. The action then works on an OA_BusinessObject.BankTransfersTransitCodes
 * instance: AddNew, GetByID or Delete, followed by Update where a save is needed. Success returns
 * 200 with a ReturnID. Every failure returns 400 with the error list built by CombineErrors, after
 * the database has been closed and disposed. Failures include a rejected token, a failed save and
 * a caught exception.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/BankTransferTransitCodes. POST, PUT and DELETE share it and are
    /// told apart only by HTTP method. Under ApiController the complex model parameter of each
    /// action is bound from the request body, DELETE included.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class BankTransferTransitCodesController : ControllerBase
    {
        private readonly ILogger<BankTransferTransitCodesController> _logger;

        public BankTransferTransitCodesController(ILogger<BankTransferTransitCodesController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult> PostBankTransfersTransitCode(BankTransfersTransitCode bankTransfersTransitCode)
        {
            DataBase DB;
            string Token = "";
            string OAuthor = "";
            string CallingFrom = "";
            int ReturnedUserID = 0;
            DateTime DataSetDate = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            // DB is created before the try, so the shared exit after the catch can always collect
            // errors from it, close it and dispose it. This holds even when Connect fails or
            // throws.
            DB = new DataBase();
            Tools Tools = new();
            LogOn LogOn = new();
            try
            {
                // Connect takes the body's token and fills DB and CallingFrom by reference. When
                // it returns false the whole block is skipped and the action goes straight to the
                // 400 exit.
                if (LogOn.Connect(bankTransfersTransitCode.Token, ref DB, ref CallingFrom))
                {
                    OA_BusinessObject.BankTransfersTransitCodes BankTransfersTransitCodes = new OA_BusinessObject.BankTransfersTransitCodes();
                    // AddNew prepares a new record on DB. It must run before the property
                    // assignments below, which fill that record.
                    BankTransfersTransitCodes.AddNew(DB);

                    // Null means "not supplied": a null Name or Code leaves the value AddNew set.
                    // An empty string is not null and is written as given.
                    if (bankTransfersTransitCode.Name != null)
                    {
                        BankTransfersTransitCodes.Name = bankTransfersTransitCode.Name;
                    }

                    if (bankTransfersTransitCode.Code != null)
                    {
                        BankTransfersTransitCodes.Code = bankTransfersTransitCode.Code;
                    }


                    // Update saves the record. Only on true are ID and IDFieldName read back and
                    // returned, so the caller learns how the saved row is identified.
                    bool success = BankTransfersTransitCodes.Update();
                    if (success)
                    {
                        ReturnID ReturnID = new ReturnID();
                        ReturnID.ID = BankTransfersTransitCodes.ID;
                        ReturnID.IDFieldName = BankTransfersTransitCodes.IDFieldName;

                        // This path returns before the shared exit, so it closes and disposes DB
                        // itself.
                        BankTransfersTransitCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReturnID);
                    }
                    else
                    {
                        // A false Update only disposes the business object here. Control then
                        // drops to the shared exit, which reports the errors and releases the
                        // database.
                        BankTransfersTransitCodes.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded against DB with code -1 and this action's
                // name, so the CombineErrors call below includes it in the 400 body.
                Tools.AddError(DB, -1, ex.Message, "", "", "BankTransfersTransitCodesController", "PostBankTransfersTransitCode", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // This is the common exit for a rejected token, a failed Update and an exception.
            // Errors are combined before the database is closed, because they are read through DB.
            Errors = Tools.CombineErrors(DB, CallingFrom);
            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);

        }

        [HttpPut]
        public async Task<IActionResult> PutBankTransfersTransitCode(BankTransfersTransitCode bankTransfersTransitCode)
        {

            DataBase DB;
            string Token = "";
            string OAuthor = "";
            string CallingFrom = "";
            DateTime DataSetDate = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools Tools = new();
            LogOn LogOn = new();

            try
            {
                if (LogOn.Connect(bankTransfersTransitCode.Token, ref DB, ref CallingFrom))
                {
                    OA_BusinessObject.BankTransfersTransitCodes BankTransfersTransitCodes = new OA_BusinessObject.BankTransfersTransitCodes();
                    // GetByID loads the row named by OA_BankTransfersTransitCodesID. If nothing
                    // loads, the errors gathered so far are returned at once and no field is
                    // touched.
                    bool isExisting = BankTransfersTransitCodes.GetByID(bankTransfersTransitCode.OA_BankTransfersTransitCodesID, DB, false);

                    if (!isExisting)
                    {
                        Errors = Tools.CombineErrors(DB, CallingFrom);

                        BankTransfersTransitCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(Errors);
                    }

                    // Only non-null fields overwrite the loaded values. For example, a PUT
                    // carrying only Code keeps the stored Name.
                    if (bankTransfersTransitCode.Name != null)
                    {
                        BankTransfersTransitCodes.Name = bankTransfersTransitCode.Name;
                    }

                    if (bankTransfersTransitCode.Code != null)
                    {
                        BankTransfersTransitCodes.Code = bankTransfersTransitCode.Code;
                    }

                    // Update writes the changed fields back. The ReturnID built on success echoes
                    // the record's ID and IDFieldName.
                    bool success = BankTransfersTransitCodes.Update();
                    if (success)
                    {
                        ReturnID ReturnID = new ReturnID();
                        ReturnID.ID = BankTransfersTransitCodes.ID;
                        ReturnID.IDFieldName = BankTransfersTransitCodes.IDFieldName;

                        BankTransfersTransitCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(ReturnID);
                    }
                    else
                    {
                        BankTransfersTransitCodes.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded the same way as in POST, with this action's name, and
                // the shared exit then turns it into a 400.
                Tools.AddError(DB, -1, ex.Message, "", "", "BankTransfersTransitCodesController", "PutBankTransfersTransitCode", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            Errors = Tools.CombineErrors(DB, CallingFrom);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }

        [HttpDelete]
        public async Task<IActionResult> DeleteBankTransfersTransitCode(BankTransfersTransitCode bankTransfersTransitCode)
        {
            DataBase DB;
            string Token = "";
            string OAuthor = "";
            string CallingFrom = "";
            DateTime DataSetDate = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools Tools = new();
            LogOn LogOn = new();

            try
            {
                if (LogOn.Connect(bankTransfersTransitCode.Token, ref DB, ref CallingFrom))
                {
                    bool Deleted;
                    OA_BusinessObject.BankTransfersTransitCodes BankTransfersTransitCodes = new OA_BusinessObject.BankTransfersTransitCodes();

                    // Delete is given the ID straight from the request, with no prior GetByID. Its
                    // bool result alone decides between 200 and 400.
                    Deleted = BankTransfersTransitCodes.Delete(bankTransfersTransitCode.OA_BankTransfersTransitCodesID, DB, false);

                    if (Deleted)
                    {
                        ReturnID ReturnID = new ReturnID();
                        // The ID and IDFieldName returned are whatever the object holds after
                        // Delete has run.
                        ReturnID.ID = BankTransfersTransitCodes.ID;
                        ReturnID.IDFieldName = BankTransfersTransitCodes.IDFieldName;

                        BankTransfersTransitCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReturnID);
                    }
                    else
                    {
                        // When Delete returns false, the object is disposed and the shared exit
                        // reports the errors it left on DB.
                        BankTransfersTransitCodes.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.AddError(DB, -1, ex.Message, "", "", "BankTransfersTransitCodesController", "DeleteBankTransfersTransitCode", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            Errors = Tools.CombineErrors(DB, CallingFrom);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
