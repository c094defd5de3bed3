/*
 * Provides add, update and delete endpoints for bank records, each of which first authenticates
 * the request token through LogOn.Connect. Add starts a new record with AddNew and update loads
 * one with GetByID; both then copy only the non-null Code and Name before Update saves. Delete
 * removes a record by ID directly. Success returns the record's ID and ID field name in a ReturnID
 * with 200. Every failure merges the errors recorded on the DataBase object with the logon data
 * and returns 400, and the connection is closed and disposed before each response.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OA_BusinessObject;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class BankController : ControllerBase
    {
        private readonly ILogger<BankController> _logger;

        /// <summary>
        /// ASP.NET Core builds a controller for each request and supplies the logger through
        /// dependency injection.
        /// </summary>
        public BankController(ILogger<BankController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Adds a new Bank
        /// </summary>
        /// <param name="bank">Bank</param>
        /// <returns>ReturnID with the AutoNumber Identification of the added Bank and Error description if occure</returns>
        /// <remarks>
        /// Sample request:
        ///{<br />
        ///  "token": "YOUR_TOKEN",<br />
        ///  "code": "string",<br />
        ///  "name": "string"<br />
        ///}<br />
        /// </remarks>
        /// <response code="200">Returns ReturnID, the AutoNumber Identification of the added Bank 
        /// and Error description if occure</response>
        /// <response code="400">If the request, token or any parameter is Null or having invalid values</response>
        [HttpPost]
        public async Task<ActionResult> PostBank(BankAdd bank)
        {
            DataBase dtb;
            string role = "", ds = "", returnData = "";
            int branchID = 0;
            DateTime registrationDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // The connection object is created outside the try block, so the catch and the
            // trailing error path can always record errors on it and close it.
            dtb = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // Connect authenticates the token and opens dtb, which it may replace because it
                // is passed by ref. A false result falls through to the shared 400 path with the
                // logon output in returnData.
                if (logOn.Connect(bank.Token, ref dtb, ref returnData))
                {
                    Banks banks = new Banks();

                    // AddNew must run before the field assignments so that they are written to the
                    // new record bound to dtb.
                    banks.AddNew(dtb);
                   
                    // A null Code or Name means not supplied, so the record keeps whatever AddNew
                    // set for it.
                    if (bank.Code != null)
                    {
                        banks.Code = bank.Code;
                    }
                    if (bank.Name != null)
                    {
                        banks.Name = bank.Name;
                    }
                    // Update saves the record. A false result leaves banks to be disposed and the
                    // errors recorded on dtb to be returned with 400 below.
                    bool bln = banks.Update();
                    if (bln)
                    {
                        ReturnID returnID = new ReturnID();
                        // The ID and its field name are read only after Update has succeeded, so
                        // the caller receives the values the saved record holds.
                        returnID.ID = banks.ID;
                        returnID.IDFieldName = banks.IDFieldName;
                        banks.Dispose();
                        dtb.CloseDatabase();
                        dtb.Dispose();
                        return Ok(returnID);
                    }
                    banks.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on dtb under this controller and method name,
                // so it joins any earlier errors.
                tools.AddError(dtb, -1, ex.Message, "", "", "BanksController",
                    "PostBank", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Shared failure path for logon failure, a failed save or an exception.
            Errors = tools.CombineErrors(dtb, returnData);

            dtb.CloseDatabase();
            dtb.Dispose();
            return BadRequest(Errors);

        }

        /// <summary>
        /// Updates an existing Bank
        /// </summary>
        /// <param name="bank">Bank</param>
        /// <returns>ReturnID with the AutoNumber Identification of the updated Bank and Error description if occure</returns>
        /// <response code="200">Returns ReturnID, the AutoNumber Identification of the updated Bank 
        /// and Error description if occure</response>
        /// <response code="400">If the request, token or any parameter is Null or having invalid values</response>
        /// <remarks>
        /// The Sample request body is the same as add Bank request body but replace "PostBanks" with "PutBanks" in url section
        /// </remarks>
        [HttpPut]
        public async Task<IActionResult> PutBank(BankUpdate bank)
        {
            DataBase dtb;
            string role = "", ds = "", returnData = "";
            int branchID = 0;
            DateTime registrationDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            dtb = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                if (logOn.Connect(bank.Token, ref dtb, ref returnData))
                {
                    Banks banks = new Banks();
                    // The existing record is loaded by OA_BanksID before anything is changed. If
                    // it cannot be loaded, its errors are returned with 400 at once and no update
                    // is attempted.
                    bool bln2 = banks.GetByID(bank.OA_BanksID, dtb, false);
                    if (!bln2)
                    {
                        Errors = tools.CombineErrors(dtb, returnData);
                        banks.Dispose();

                        dtb.CloseDatabase();
                        dtb.Dispose();
                        return BadRequest(Errors);
                    }
                    // This is a partial update: only the fields sent in the request overwrite the
                    // loaded values, and a null leaves the stored value as it was.
                    if (bank.Code != null)
                    {
                        banks.Code = bank.Code;
                    }
                    if (bank.Name != null)
                    {
                        banks.Name = bank.Name;
                    }
                    // A false result from Update falls through to the shared 400 path with the
                    // errors recorded on dtb.
                    bool bln = banks.Update();
                    if (bln)
                    {
                        ReturnID returnID = new ReturnID();
                        returnID.ID = banks.ID;
                        returnID.IDFieldName = banks.IDFieldName;
                        banks.Dispose();
                        dtb.CloseDatabase();
                        dtb.Dispose();
                        return Ok(returnID);
                    }
                    banks.Dispose();
                }
            }
            catch (Exception ex)
            {
                tools.AddError(dtb, -1, ex.Message, "", "", "BanksController",
                    "PutBank", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            Errors = tools.CombineErrors(dtb, returnData);

            dtb.CloseDatabase();
            dtb.Dispose();
            return BadRequest(Errors);

        }

        /// <summary>
        /// Deletes a new Bank
        /// </summary>
        /// <param name="bank">BankDelete</param>
        /// <returns>ReturnID with the AutoNumber Identification of the deleted Bank and Error description if occure</returns>
        /// <response code="200">Returns ReturnID, the AutoNumber Identification of the deleted Bank 
        /// and Error description if occure</response>
        /// <response code="400">If the request, token or any parameter is Null or having invalid values</response>
        /// <remarks>
        /// Sample request:
        ///{<br />
        ///  "token": "YOUR_TOKEN",<br />
        ///  "oa_BanksID": 10037018<br />
        ///}<br />
        /// </remarks>
        [HttpDelete]
        public async Task<IActionResult> DeleteBank(BankDelete bank)
        {
            DataBase dtb;
            string role = "", ds = "", returnData = "";
            int branchID = 0;
            DateTime registrationDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            dtb = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                if (logOn.Connect(bank.Token, ref dtb, ref returnData))
                {
                    int id = bank.OA_BanksID;
                    Banks banks = new Banks();
                    // Delete works by ID without loading the record first. ID and IDFieldName are
                    // read from banks after the call, so they hold whatever Delete left there.
                    bool bln = banks.Delete(bank.OA_BanksID, dtb, false);
                    if (bln)
                    {
                        ReturnID returnID = new ReturnID();
                        returnID.ID = banks.ID;
                        returnID.IDFieldName = banks.IDFieldName;
                        banks.Dispose();
                        dtb.CloseDatabase();
                        dtb.Dispose();
                        return Ok(returnID);
                    }
                    banks.Dispose();
                }
            }
            catch (Exception ex)
            {
                tools.AddError(dtb, -1, ex.Message, "", "", "BanksController",
                    "DeleteBank", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Shared failure path for logon failure, a failed delete or an exception.
            Errors = tools.CombineErrors(dtb, returnData);

            dtb.CloseDatabase();
            dtb.Dispose();
            return BadRequest(Errors);

        }
    }
}
