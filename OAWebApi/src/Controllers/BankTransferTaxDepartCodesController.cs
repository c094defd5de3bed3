/*
 * Exposes create, update and delete for BankTransfersTaxDepartCodes records over HTTP. Each action
 * makes its own DataBase and opens it through LogOn.Connect with the token from the request body,
 * which also sets CallingFrom. On success it returns the record's ID and IDFieldName, after
 * disposing the business object and then closing and disposing the database. A failed login, a
 * failed update or delete, or any exception falls through to a shared tail. That tail gathers the
 * errors recorded on the database through Tools.CombineErrors and returns them as BadRequest.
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
    /// [controller] becomes BankTransferTaxDepartCodes, so the routes are
    /// api/BankTransferTaxDepartCodes. The group name places these actions under Additional tables
    /// in the API explorer.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class BankTransferTaxDepartCodesController : ControllerBase
    {
        private readonly ILogger<LogInController> _logger;

        public BankTransferTaxDepartCodesController(ILogger<LogInController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a record. Name and Code that are null in the body are skipped, so they keep
        /// whatever AddNew gave the new record.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostBankTransfersTaxDepartCode(BankTransfersTaxDepartCode bankTransfersTaxDepartCode)
        {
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
                if (LogOn.Connect(bankTransfersTaxDepartCode.Token, ref DB, ref CallingFrom))
                {
                    OA_BusinessObject.BankTransfersTaxDepartCodes BankTransfersTaxDepartCodes = new OA_BusinessObject.BankTransfersTaxDepartCodes();
                    // AddNew must come before the property sets and Update, because those act on
                    // the record it starts.
                    BankTransfersTaxDepartCodes.AddNew(DB);

                    if (bankTransfersTaxDepartCode.Name != null)
                    {
                        BankTransfersTaxDepartCodes.Name = bankTransfersTaxDepartCode.Name;
                    }

                    if (bankTransfersTaxDepartCode.Code != null)
                    {
                        BankTransfersTaxDepartCodes.Code = bankTransfersTaxDepartCode.Code;
                    }


                    // A false result falls through to the shared error path after the object is
                    // disposed.
                    bool success = BankTransfersTaxDepartCodes.Update();
                    if (success)
                    {
                        ReturnID ReturnID = new ReturnID();
                        ReturnID.ID = BankTransfersTaxDepartCodes.ID;
                        ReturnID.IDFieldName = BankTransfersTaxDepartCodes.IDFieldName;

                        // The object is disposed before the database it used is closed.
                        BankTransfersTaxDepartCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReturnID);
                    }
                    else
                    {
                        BankTransfersTaxDepartCodes.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is stored on DB with code -1, so CombineErrors below
                // returns it together with any other errors.
                Tools.AddError(DB, -1, ex.Message, "", "", "BankTransfersTaxDepartCodesController", "PostBankTransfersTaxDepartCode", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached when Connect fails, when Update fails, or after an exception, and it always
            // answers BadRequest.
            Errors = Tools.CombineErrors(DB, CallingFrom);
            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);

        }

        /// <summary>
        /// Updates an existing record located by OA_BankTransfersTaxDepartCodesID. Only non-null
        /// Name and Code replace stored values, so a body can change one field and leave the other.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutBankTransfersTaxDepartCode(BankTransfersTaxDepartCode bankTransfersTaxDepartCode)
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
                if (LogOn.Connect(bankTransfersTaxDepartCode.Token, ref DB, ref CallingFrom))
                {
                    OA_BusinessObject.BankTransfersTaxDepartCodes BankTransfersTaxDepartCodes = new OA_BusinessObject.BankTransfersTaxDepartCodes();
                    bool isExisting = BankTransfersTaxDepartCodes.GetByID(bankTransfersTaxDepartCode.OA_BankTransfersTaxDepartCodesID, DB, false);

                    // An unknown ID returns early with the collected errors and never calls
                    // Update.
                    if (!isExisting)
                    {
                        Errors = Tools.CombineErrors(DB, CallingFrom);

                        BankTransfersTaxDepartCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(Errors);
                    }

                    if (bankTransfersTaxDepartCode.Name != null)
                    {
                        BankTransfersTaxDepartCodes.Name = bankTransfersTaxDepartCode.Name;
                    }

                    if (bankTransfersTaxDepartCode.Code != null)
                    {
                        BankTransfersTaxDepartCodes.Code = bankTransfersTaxDepartCode.Code;
                    }

                    // Persists the loaded record with the changed fields. False uses the shared
                    // error tail.
                    bool success = BankTransfersTaxDepartCodes.Update();
                    if (success)
                    {
                        ReturnID ReturnID = new ReturnID();
                        ReturnID.ID = BankTransfersTaxDepartCodes.ID;
                        ReturnID.IDFieldName = BankTransfersTaxDepartCodes.IDFieldName;

                        BankTransfersTaxDepartCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(ReturnID);
                    }
                    else
                    {
                        BankTransfersTaxDepartCodes.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.AddError(DB, -1, ex.Message, "", "", "BankTransfersTaxDepartCodesController", "PutbankTransfersTaxDepartCode", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            Errors = Tools.CombineErrors(DB, CallingFrom);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }

        /// <summary>
        /// Deletes by OA_BankTransfersTaxDepartCodesID. Under [ApiController] the complex parameter
        /// is read from the request body even for DELETE, so the token and ID travel in the body.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteBankTransfersTaxDepartCode(BankTransfersTaxDepartCode bankTransfersTaxDepartCode)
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
                if (LogOn.Connect(bankTransfersTaxDepartCode.Token, ref DB, ref CallingFrom))
                {
                    bool Deleted;
                    OA_BusinessObject.BankTransfersTaxDepartCodes BankTransfersTaxDepartCodes = new OA_BusinessObject.BankTransfersTaxDepartCodes();

                    Deleted = BankTransfersTaxDepartCodes.Delete(bankTransfersTaxDepartCode.OA_BankTransfersTaxDepartCodesID, DB, false);

                    if (Deleted)
                    {
                        // ID and IDFieldName are read from the object after Delete has run.
                        ReturnID ReturnID = new ReturnID();
                        ReturnID.ID = BankTransfersTaxDepartCodes.ID;
                        ReturnID.IDFieldName = BankTransfersTaxDepartCodes.IDFieldName;

                        BankTransfersTaxDepartCodes.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReturnID);
                    }
                    else
                    {
                        BankTransfersTaxDepartCodes.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.AddError(DB, -1, ex.Message, "", "", "BankTransfersTaxDepartCodesController", "DeleteBankTransfersTaxDepartCodes", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Covers a failed login, a failed delete or an exception, with the same cleanup order
            // as the other actions.
            Errors = Tools.CombineErrors(DB, CallingFrom);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
