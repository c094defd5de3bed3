/*
 * Exposes create, update and delete of a single bank transfer treasury code over HTTP, and all
 * three actions follow the same pattern. The token in the request body goes to LogOn.Connect,
 * which receives the DataBase and CallingFrom by reference. Only when Connect returns true is an
 * OA_BusinessObject.BankTransferTreasuryCodes object used against that DataBase. On success the
 * action disposes the business object, closes and disposes the DataBase, and returns 200 with a
 * ReturnID holding the record's ID and ID field name. Every other outcome, including a failed
 * connect or a caught exception, ends in Tools.CombineErrors and a 400 carrying the collected
 * errors.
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
    /// Route token replacement drops the Controller suffix, so all three actions share
    /// api/BankTransferTreasuryCode and are told apart only by HTTP verb.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class BankTransferTreasuryCodeController : ControllerBase
    {
        private readonly ILogger<BankTransferTreasuryCodeController> _logger;

        public BankTransferTreasuryCodeController(ILogger<BankTransferTreasuryCodeController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Inserts a new record. With [ApiController], the complex parameter is bound from the
        /// request body, so the token travels inside the JSON along with the fields.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostBankTransferTreasuryCode(BankTransferTreasuryCode bankTransferTreasuryCode)
        {
            // DB is created before the try, so the catch block and the shared error exit can still
            // use it when Connect fails or something throws.
            DataBase DB;
            string Token = "";
            string OAuthor = "";
            string CallingFrom = "";
            int ReturnedUserID = 0;
            DateTime DataSetDate = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools Tools = new();
            LogOn LogOn = new();
            try
            {
                // When Connect returns false nothing is written, and control drops to the error
                // exit after the try.
                if (LogOn.Connect(bankTransferTreasuryCode.Token, ref DB, ref CallingFrom))
                {
                    OA_BusinessObject.BankTransferTreasuryCodes BankTransferTreasuryCodes = new OA_BusinessObject.BankTransferTreasuryCodes();
                    // AddNew is called on DB before any property is set, and the Update call below
                    // persists what is assigned in between.
                    BankTransferTreasuryCodes.AddNew(DB);

                    // Each field is copied only when the request supplies it, so an omitted Name,
                    // Code or BackTaxation keeps whatever value the object already holds.
                    if (bankTransferTreasuryCode.Name != null)
                    {
                        BankTransferTreasuryCodes.Name = bankTransferTreasuryCode.Name;
                    }

                    if (bankTransferTreasuryCode.Code != null)
                    {
                        BankTransferTreasuryCodes.Code = bankTransferTreasuryCode.Code;
                    }

                    if (bankTransferTreasuryCode.BackTaxation != null)
                    {
                        BankTransferTreasuryCodes.BackTaxation = (bool)bankTransferTreasuryCode.BackTaxation;
                    }


                    // On a false result only the business object is disposed here; the DataBase is
                    // closed later on the shared error exit.
                    bool success = BankTransferTreasuryCodes.Update();
                    if (success)
                    {
                        ReturnID ReturnID = new ReturnID();
                        ReturnID.ID = BankTransferTreasuryCodes.ID;
                        ReturnID.IDFieldName = BankTransferTreasuryCodes.IDFieldName;

                        BankTransferTreasuryCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReturnID);
                    }
                    else
                    {
                        BankTransferTreasuryCodes.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded against DB with code -1 and this action's
                // name, so the CombineErrors call below, which is also given DB, can report it.
                Tools.AddError(DB, -1, ex.Message, "", "", "BankTransferTreasuryCodesController", "PostBankTransferTreasuryCode", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // This is the shared failure exit for a rejected token, a failed save or an exception:
            // errors are gathered from DB and CallingFrom before DB is closed and disposed, then
            // returned as a 400.
            Errors = Tools.CombineErrors(DB, CallingFrom);
            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);

        }

        /// <summary>
        /// Updates the record identified by OA_BankTransfersTreasuryCodesID, and null fields are
        /// left unchanged. For example, a body with the ID, the token and only Code = "X" rewrites
        /// Code and keeps the loaded Name and BackTaxation.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutBankTransferTreasuryCode(BankTransferTreasuryCode bankTransferTreasuryCode)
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
                if (LogOn.Connect(bankTransferTreasuryCode.Token, ref DB, ref CallingFrom))
                {
                    OA_BusinessObject.BankTransferTreasuryCodes BankTransferTreasuryCodes = new OA_BusinessObject.BankTransferTreasuryCodes();
                    // If GetByID finds no match, the action returns a 400 at once, doing its own
                    // cleanup instead of going through the shared exit.
                    bool isExisting = BankTransferTreasuryCodes.GetByID(bankTransferTreasuryCode.OA_BankTransfersTreasuryCodesID, DB, false);

                    if (!isExisting)
                    {
                        Errors = Tools.CombineErrors(DB, CallingFrom);

                        BankTransferTreasuryCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(Errors);
                    }

                    if (bankTransferTreasuryCode.Name != null)
                    {
                        BankTransferTreasuryCodes.Name = bankTransferTreasuryCode.Name;
                    }

                    if (bankTransferTreasuryCode.Code != null)
                    {
                        BankTransferTreasuryCodes.Code = bankTransferTreasuryCode.Code;
                    }

                    if (bankTransferTreasuryCode.BackTaxation != null)
                    {
                        BankTransferTreasuryCodes.BackTaxation = (bool)bankTransferTreasuryCode.BackTaxation;
                    }

                    bool success = BankTransferTreasuryCodes.Update();
                    if (success)
                    {
                        ReturnID ReturnID = new ReturnID();
                        ReturnID.ID = BankTransferTreasuryCodes.ID;
                        ReturnID.IDFieldName = BankTransferTreasuryCodes.IDFieldName;

                        BankTransferTreasuryCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(ReturnID);
                    }
                    else
                    {
                        BankTransferTreasuryCodes.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.AddError(DB, -1, ex.Message, "", "", "BankTransferTreasuryCodesController", "PutBankTransferTreasuryCode", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            Errors = Tools.CombineErrors(DB, CallingFrom);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }

        /// <summary>
        /// Deletes by OA_BankTransfersTreasuryCodesID, which, like the token, is read from the
        /// request body, so the DELETE request must carry one.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteBankTransferTreasuryCode(BankTransferTreasuryCode bankTransferTreasuryCode)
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
                if (LogOn.Connect(bankTransferTreasuryCode.Token, ref DB, ref CallingFrom))
                {
                    bool Deleted;
                    OA_BusinessObject.BankTransferTreasuryCodes BankTransferTreasuryCodes = new OA_BusinessObject.BankTransferTreasuryCodes();

                    // Delete takes the ID and DB directly with no prior GetByID, and its bool
                    // result alone decides between 200 and the error exit.
                    Deleted = BankTransferTreasuryCodes.Delete(bankTransferTreasuryCode.OA_BankTransfersTreasuryCodesID, DB, false);

                    if (Deleted)
                    {
                        ReturnID ReturnID = new ReturnID();
                        ReturnID.ID = BankTransferTreasuryCodes.ID;
                        ReturnID.IDFieldName = BankTransferTreasuryCodes.IDFieldName;

                        BankTransferTreasuryCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReturnID);
                    }
                    else
                    {
                        BankTransferTreasuryCodes.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.AddError(DB, -1, ex.Message, "", "", "BankTransferTreasuryCodesController", "DeleteBankTransferTreasuryCode", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            Errors = Tools.CombineErrors(DB, CallingFrom);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
