/*
 * Exposes a POST endpoint that looks up an organization by code at the revenue service and returns
 * its details. PostCustomer first validates the caller's token through LogOn.Connect. It then
 * calls LogInToDocumentService to get an access token and GetOrganizationDataDocumentService to
 * fetch the record. The helpers report through instance fields instead of return values: RSToken
 * carries the token from the first call into the second's Authorization header, RSErrror holds
 * failure text, and the other string fields hold the parsed data. The helpers must therefore run
 * in that order, and the caller must check RSErrror after each one. Failures are logged through
 * Tools and returned as a combined error list with a 400 response.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Data.SqlClient;
using OA_BusinessObject;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Revenue service")]
    public class DownloadCustomerByCodeFromRSController : ControllerBase
    {
        private readonly ILogger<DownloadCustomerByCodeFromRSController> _logger;
        /// <summary>
        /// Shared state between PostCustomer and its helpers; each helper clears the fields it
        /// writes before calling out, so a failed call never leaves values from an earlier call.
        /// </summary>
        string RSToken = "";
        string RSErrror = "";
        string Address = "";
        string IsVatPayer = "";
        string IsDiplomat = "";
        string UnID = "";
        string Name = "";
        public DownloadCustomerByCodeFromRSController(ILogger<DownloadCustomerByCodeFromRSController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<OrganizationData>> PostCustomer(DownloadCustomerByCodeInput customercode)
        {
            DataBase DataB;
            string SalesManCode = "";
            List<Error> Errors = new List<Error>();
            DataB = new DataBase();
            Tools TL = new Tools();
            LogOn LF = new LogOn();
            try
            {
                // When Connect returns false, control skips to the shared exit below, which
                // returns whatever CombineErrors collects for this salesman code.
                if (LF.Connect(customercode.Token, ref DataB, ref SalesManCode))
                {
                    LogInToDocumentService(customercode.RSUserName, customercode.RSPassword);
                    // A non-empty RSErrror means the login failed, through a non-zero status or an
                    // exception, so the lookup is skipped because it would run without a token.
                    if (RSErrror != "")
                    {
                        TL.AddError(DataB, -1, "Revenue service error: " + RSErrror, "", "", "DownloadCustomerByCodeFromRSController", "PostCustomer", "JaldaDorWebService", "JaldaDor", (ErrorTypeENUM)ErrorTypeENUM.ErrorType_Error);
                        Errors = TL.CombineErrors(DataB, SalesManCode);
                        DataB.CloseDatabase();
                        DataB.Dispose();
                        return BadRequest(Errors);
                    }
                    GetOrganizationDataDocumentService(customercode.Code);
                    if (RSErrror != "")
                    {
                        TL.AddError(DataB, -1, "Revenue service error: " + RSErrror, "", "", "DownloadCustomerByCodeFromRSController", "PostCustomer", "JaldaDorWebService", "JaldaDor", (ErrorTypeENUM)ErrorTypeENUM.ErrorType_Error);
                        Errors = TL.CombineErrors(DataB, SalesManCode);
                        DataB.CloseDatabase();
                        DataB.Dispose();
                        return BadRequest(Errors);
                    }
                    OrganizationData ret = new OrganizationData();
                    ret.Address = Address;
                    // The flags arrive as strings, so only the exact text "True" sets them; any
                    // other text, including empty, leaves them false.
                    ret.IsVatPayer = false;
                    if (IsVatPayer == "True")
                    {
                        ret.IsVatPayer = true;
                    }
                    ret.IsDiplomat = false;
                    if (IsDiplomat == "True")
                    {
                        ret.IsDiplomat = true;
                    }
                    // A UnID that isn't numeric text makes Convert.ToInt32 throw, and the catch
                    // below turns that into a logged error and a 400.
                    ret.UnID = Convert.ToInt32(UnID);
                    ret.Name = Name;
                    // Each return path closes and disposes the database before leaving.
                    DataB.CloseDatabase();
                    DataB.Dispose();
                    return ret;
                }
            }
            catch (Exception ex)
            {
                // Logged against DataB so the shared exit below picks it up through CombineErrors.
                TL.AddError(DataB, -1, ex.Message, "", "", "DownloadCustomerByCodeFromRSController", "PostCustomer", "JaldaDorWebService", "JaldaDor", (ErrorTypeENUM)ErrorTypeENUM.ErrorType_Error);
            }
            Errors = TL.CombineErrors(DataB, SalesManCode);
            DataB.CloseDatabase();
            DataB.Dispose();
            return BadRequest(Errors);
        }
        /// <summary>
        /// Posts the credentials as JSON, sending null ones as empty strings. A STATUS.ID of "0"
        /// stores DATA.ACCESS_TOKEN in RSToken; any other ID stores STATUS.TEXT in RSErrror.
        /// Exceptions from the request, including the WebException that GetResponse throws for HTTP
        /// error statuses, also end up as RSErrror.
        /// </summary>
        private void LogInToDocumentService(string RSUserName, string RSPassword)
        {
            string Cd = "";
            string Txt = "";

            RSToken = "";
            RSErrror = "";

            try
            {
                // ServicePointManager is static, so this sets TLS 1.2 for every later connection
                // in the process, not just this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // the revenue service's host as OAWebAPI.config gives it (RevenueServiceURL, as the waybill upload takes it)
                WebRequest request = WebRequest.Create(new Uri(new Uri(GlobalData.RevenueServiceURL), "/Users/Authenticate"));
                request.Method = "POST";
                request.ContentType = "application/json";
                using (var streamWriter = new System.IO.StreamWriter(request.GetRequestStream()))
                {
                    string json = Newtonsoft.Json.JsonConvert.SerializeObject(new { USERNAME = RSUserName ?? "", PASSWORD = RSPassword ?? "", AUTH_TYPE = 0, DEVICE_CODE = (string)null });
                    streamWriter.Write(json);
                }
                HttpWebResponse httpResp = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new System.IO.StreamReader(httpResp.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();
                    dynamic d = Newtonsoft.Json.JsonConvert.DeserializeObject(result);
                    Cd = d.STATUS.ID;
                    Txt = d.STATUS.TEXT;
                    if (Cd != "0")
                    {
                        RSErrror = Txt;
                        return;
                    }
                    RSToken = d.DATA.ACCESS_TOKEN;
                }
            }
            catch (Exception ex)
            {
                RSErrror = ex.Message;
                return;
            }
        }
        /// <summary>
        /// Sends the code as Tin with the bearer token from the login. On a zero status it copies
        /// the DATA members into the instance fields; otherwise it leaves them empty and sets
        /// RSErrror.
        /// </summary>
        private void GetOrganizationDataDocumentService(string Code)
        {
            string Cd = "";
            string Txt = "";
            RSErrror = "";
            Address = "";
            IsVatPayer = "";
            IsDiplomat = "";
            UnID = "";
            Name = "";
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                WebRequest request = WebRequest.Create(new Uri(new Uri(GlobalData.RevenueServiceURL), "/Org/GetOrgInfoByTin"));
                request.Method = "POST";
                // If no login has set RSToken, the header goes out as just "Bearer ".
                request.Headers.Add("Authorization", "Bearer " + RSToken);
                request.ContentType = "application/json";                
                using (var streamWriter = new System.IO.StreamWriter(request.GetRequestStream()))
                {
                    string json = Newtonsoft.Json.JsonConvert.SerializeObject(new { Tin = Code ?? "" });
                    streamWriter.Write(json);
                }
                HttpWebResponse httpResp = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new System.IO.StreamReader(httpResp.GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();
                    dynamic d = Newtonsoft.Json.JsonConvert.DeserializeObject(result);
                    Cd = d.STATUS.ID;
                    Txt = d.STATUS.TEXT;
                    if (Cd != "0")
                    {
                        RSErrror = Txt;
                        return;
                    }
                    // These members come back as dynamic values and are converted to strings here;
                    // PostCustomer parses the flags and UnID afterwards.
                    Address = d.DATA.Address;
                    IsVatPayer = d.DATA.IsVatPayer;
                    IsDiplomat = d.DATA.IsDiplomat;
                    UnID = d.DATA.UnID;
                    Name = d.DATA.Name;
                }
            }
            catch (Exception ex)
            {
                RSErrror = ex.Message;
                return;
            }
        }
    }
}
