/*
 * Creates, updates and deletes single currency-rate records over HTTP POST, PUT and DELETE on
 * api/CurrencyRate. Each action passes the request token to LogOn.Connect, which fills the
 * DataBase connection and user ID, then works on an OA_BusinessObject.CurrencyRates object bound
 * to that connection. On success it returns a ReturnID holding the record's ID and ID field name.
 * A rejected token, a failed load, update or delete, or an exception recorded through
 * Tools.AddError all lead to Tools.CombineErrors, which gathers the errors held for the
 * connection, and a 400 response. The connection is closed and disposed before each return.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using OA_BusinessObject;
using System;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CurrencyRateController : ControllerBase
    {
        private readonly ILogger<CurrencyRateController> _logger;

        public CurrencyRateController(ILogger<CurrencyRateController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult> PostCurrencyRate(CurrencyRateUpdate currencyRate)
        {
            DataBase oa_db;
            string v1 = "";
            string v2 = "";
            string userId = "";
            DateTime transactionTime = DateTime.MinValue;
            List<Error> lstErrors = new List<Error>();

            oa_db = new DataBase();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // oa_db is passed by ref, so Connect may replace the DataBase created above. When
                // Connect returns false, nothing is written and control drops to the shared error
                // path after the try.
                if (logOn.Connect(currencyRate.Token, ref oa_db, ref userId))
                {
                    OA_BusinessObject.CurrencyRates oaObject = new OA_BusinessObject.CurrencyRates();

                    // AddNew runs before any field is set, so every assignment below targets the
                    // new record that Update will save.
                    oaObject.AddNew(oa_db);

                    // Each nullable field is copied only when present, and the cast unwraps the
                    // value. A missing field keeps the object's current value instead of being
                    // written as zero or null. For example, a body with only Rate = 3.45 sets Rate
                    // and nothing else.
                    if (currencyRate.OA_CurrenciesID != null)
                        oaObject.OA_CurrenciesID = (int)currencyRate.OA_CurrenciesID;
                    if (currencyRate.NumberOfUnits != null)
                        oaObject.NumberOfUnits = (int)currencyRate.NumberOfUnits;
                    if (currencyRate.NumberOfUnits2 != null)
                        oaObject.NumberOfUnits2 = (int)currencyRate.NumberOfUnits2;
                    if (currencyRate.Rate != null)
                        oaObject.Rate = (double)currencyRate.Rate;
                    if (currencyRate.Rate2 != null)
                        oaObject.Rate2 = (double)currencyRate.Rate2;
                    if (currencyRate.RateBuy != null)
                        oaObject.RateBuy = (double)currencyRate.RateBuy;
                    if (currencyRate.RateSale != null)
                        oaObject.RateSale = (double)currencyRate.RateSale;
                    if (currencyRate.RateDate != null)
                        oaObject.RateDate = (DateTime)currencyRate.RateDate;

                    // ID and IDFieldName are read only after Update returns true, so the response
                    // reflects the object's state after the save.
                    if (oaObject.Update())
                    {
                        ReturnID reid = new ReturnID();
                        reid.ID = oaObject.ID;
                        reid.IDFieldName = oaObject.IDFieldName;

                        oaObject.Dispose();
                        oa_db.CloseDatabase();
                        oa_db.Dispose();
                        return Ok(reid);
                    }

                    // When Update fails, the object is disposed and control leaves the try. The
                    // errors then come from what was recorded on oa_db.
                    oaObject.Dispose();
                }

            }
            catch (Exception ex)
            {
                // The exception text is recorded on the connection with code -1, so CombineErrors
                // below returns it together with any errors already logged.
                tools.AddError(oa_db, -1, ex.Message, "", "", "CurrencyRatesController", "PostCurrencyRate", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            lstErrors = tools.CombineErrors(oa_db, userId);

            oa_db.CloseDatabase();
            oa_db.Dispose();
            return BadRequest(lstErrors);

        }

        [HttpPut]
        public async Task<IActionResult> PutCurrencyRate(CurrencyRateUpdate currencyRate)
        {
            DataBase oa_db;
            string v1 = "";
            string v2 = "";
            string userId = "";
            DateTime transactionTime = DateTime.MinValue;
            List<Error> lstErrors = new List<Error>();

            oa_db = new DataBase();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                if (logOn.Connect(currencyRate.Token, ref oa_db, ref userId))
                {
                    OA_BusinessObject.CurrencyRates currencyRateObject = new OA_BusinessObject.CurrencyRates();

                    bool ret = currencyRateObject.GetByID(currencyRate.OA_RatesID, oa_db, false);

                    // When the load fails, the method returns 400 at once with the errors
                    // collected so far and never calls Update.
                    if (!ret)
                    {
                        lstErrors = tools.CombineErrors(oa_db, userId);

                        currencyRateObject.Dispose();
                        oa_db.CloseDatabase();
                        oa_db.Dispose();
                        return BadRequest(lstErrors);
                    }

                    if (currencyRate.OA_CurrenciesID != null)
                        currencyRateObject.OA_CurrenciesID = (int)currencyRate.OA_CurrenciesID;
                    if (currencyRate.NumberOfUnits != null)
                        currencyRateObject.NumberOfUnits = (int)currencyRate.NumberOfUnits;
                    if (currencyRate.NumberOfUnits2 != null)
                        currencyRateObject.NumberOfUnits2 = (int)currencyRate.NumberOfUnits2;
                    if (currencyRate.Rate != null)
                        currencyRateObject.Rate = (double)currencyRate.Rate;
                    if (currencyRate.Rate2 != null)
                        currencyRateObject.Rate2 = (double)currencyRate.Rate2;
                    if (currencyRate.RateBuy != null)
                        currencyRateObject.RateBuy = (double)currencyRate.RateBuy;
                    if (currencyRate.RateSale != null)
                        currencyRateObject.RateSale = (double)currencyRate.RateSale;
                    if (currencyRate.RateDate != null)
                        currencyRateObject.RateDate = (DateTime)currencyRate.RateDate;

                    // A true result takes the same success path as POST. A false result falls
                    // through to the shared error list.
                    bool bOk = currencyRateObject.Update();

                    if (bOk)
                    {
                        ReturnID reid = new ReturnID();
                        reid.ID = currencyRateObject.ID;
                        reid.IDFieldName = currencyRateObject.IDFieldName;

                        currencyRateObject.Dispose();
                        oa_db.CloseDatabase();
                        oa_db.Dispose();
                        return Ok(reid);
                    }

                    currencyRateObject.Dispose();

                }

            }
            catch (Exception ex)
            {
                tools.AddError(oa_db, -1, ex.Message, "", "", "CurrencyRatesController", "PutCurrencyRate", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            lstErrors = tools.CombineErrors(oa_db, userId);

            oa_db.CloseDatabase();
            oa_db.Dispose();
            return BadRequest(lstErrors);

        }

        [HttpDelete]
        public async Task<IActionResult> DeleteCurrencyRate(CurrencyRateDelete currencyRate)
        {
            DataBase oa_db;
            string v1 = "";
            string v2 = "";
            string userId = "";
            DateTime transactionTime = DateTime.MinValue;
            List<Error> lstErrors = new List<Error>();

            oa_db = new DataBase();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                if (logOn.Connect(currencyRate.Token, ref oa_db, ref userId))
                {
                    OA_BusinessObject.CurrencyRates currencyRateObject = new OA_BusinessObject.CurrencyRates();

                    bool bOk = currencyRateObject.Delete(currencyRate.OA_RatesID, oa_db, false);

                    if (bOk)
                    {
                        ReturnID reid = new ReturnID();
                        reid.ID = currencyRateObject.ID;
                        reid.IDFieldName = currencyRateObject.IDFieldName;

                        currencyRateObject.Dispose();
                        oa_db.CloseDatabase();
                        oa_db.Dispose();
                        return Ok(reid);
                    }

                    currencyRateObject.Dispose();
                }

            }
            catch (Exception ex)
            {
                tools.AddError(oa_db, -1, ex.Message, "", "", "CurrencyRatesController", "DeleteCurrencyRate", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a rejected token, a failed Delete or a caught exception. In each case
            // the response lists whatever errors the connection holds.
            lstErrors = tools.CombineErrors(oa_db, userId);

            oa_db.CloseDatabase();
            oa_db.Dispose();
            return BadRequest(lstErrors);

        }
    }
}
