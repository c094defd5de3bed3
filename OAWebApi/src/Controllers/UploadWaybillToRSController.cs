/*
 * Uploads a waybill to the revenue service for a logged-in user. The request's token is first
 * turned into an open database through LogOn.Connect. The revenue-service account is then verified
 * by the SOAP check call and the Action value is validated. WaybillFunctions then performs the
 * upload, using the unique ID and user ID returned by that check. Every failure is collected as an
 * error on MyDB and returned as 400, and the database is closed and disposed on each return path.
 */
using System;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Revenue service")]
    public class UploadWaybillToRSController : ControllerBase
    {
        private readonly ILogger<UploadWaybillToRSController> _logger;

        public UploadWaybillToRSController(ILogger<UploadWaybillToRSController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Upload Waybill to Revenue service and save/activate/close
        /// </summary>
        /// <returns>Returns the WaybillID, WaybillNumber and Status chosen Action</returns>
        [HttpPost]
        public async Task<ActionResult<UploadWaybillResult>> PostWaybill(WAYBILL Input)
        {
            string Language = "";
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            // Created before the try so that the catch and the shared failure path below can
            // record errors on it and close it.
            DataBase MyDB = new DataBase();
            Tools MyTools = new Tools();
            LogOn MyLog = new LogOn();
            try
            {
                if (MyLog.Connect(Input.Token, ref MyDB, ref Language))
                {
                    RevenueServiceReference.WayBillsSoapClient.EndpointConfiguration endpointConfiguration = RevenueServiceReference.WayBillsSoapClient.EndpointConfiguration.WayBillsSoap;
                    // The endpoint address comes from GlobalData.RevenueServiceURL rather than
                    // from the generated client's default.
                    RevenueServiceReference.WayBillsSoapClient soapClient = new RevenueServiceReference.WayBillsSoapClient(endpointConfiguration, GlobalData.RevenueServiceURL);
                    var rs = await soapClient.chek_service_userAsync(Input.RSUserName, Input.RSPassword);
                    var wb = (RevenueServiceReference.chek_service_userResponse)rs;

                    // The service account is checked before Action is validated, so bad
                    // credentials are reported even when Action is also invalid.
                    if (wb.Body.chek_service_userResult)
                    {
                        // Action is nullable and must be 0, 1 or 2. For example, null or 3 is
                        // rejected before anything is uploaded.
                        if (Input.Action == null || Input.Action < 0 || Input.Action > 2)
                        {
                            MyTools.AddError(MyDB, -1, "Action parameter must have one of the following values: 0 - Save, 1 - Activate, 2 - Close !", "", "", "UploadWaybillToRSController", "PostWaybill");
                            Errors = MyTools.CombineErrors(MyDB, Language);

                            MyDB.CloseDatabase();
                            MyDB.Dispose();
                            return BadRequest(Errors);
                        }
                        var WayBillFunctions = new WaybillFunctions();
                        await WayBillFunctions.UploadWaybill(Input, wb.Body.un_id, wb.Body.s_user_id);

                        // Each message from WaybillFunctions becomes a separate error entry, and
                        // any message at all fails the request even if an ID was produced.
                        if (WayBillFunctions.ErrorMessages.Count > 0)
                        {
                            for (int ii = 0; ii < WayBillFunctions.ErrorMessages.Count; ii++)
                            {
                                MyTools.AddError(MyDB, -1, WayBillFunctions.ErrorMessages[ii], "", "", "UploadWaybillToRSController", "PostWaybill");
                            }
                            Errors = MyTools.CombineErrors(MyDB, Language);

                            MyDB.CloseDatabase();
                            MyDB.Dispose();
                            return BadRequest(Errors);
                        }
                        // The ID, number and status are read from the WaybillFunctions object
                        // after UploadWaybill has finished.
                        UploadWaybillResult Result = new UploadWaybillResult();
                        Result.ID = WayBillFunctions.WaybillID;
                        Result.Number = WayBillFunctions.WaybillNumber;
                        Result.Status = WayBillFunctions.Status;

                        MyDB.CloseDatabase();
                        MyDB.Dispose();

                        return Result;
                    }
                    else
                    {
                        MyTools.AddError(MyDB, -1, "Incorrect UserName And/Or Password !", "", "", "UploadWaybillToRSController", "PostWaybill");
                        Errors = MyTools.CombineErrors(MyDB, Language);

                        MyDB.CloseDatabase();
                        MyDB.Dispose();
                        return BadRequest(Errors);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including SOAP and network failures, are recorded and then fall
                // through to the shared failure return.
                MyTools.AddError(MyDB, -1, ex.Message, "", "", "UploadWaybillToRSController", "PostWaybill");
            }

            // Reached when Connect returns false or an exception was caught. The errors that
            // Connect added to MyDB are what the caller sees.
            Errors = MyTools.CombineErrors(MyDB, Language);

            MyDB.CloseDatabase();
            MyDB.Dispose();
            return BadRequest(Errors);
        }

    }

}
