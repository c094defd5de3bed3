/*
 * Returns a filtered, paged list of currency rates through POST api/CurrencyRatesList. After
 * Connect succeeds, the optional date range and currency IDs are copied into a DPCC filter, and
 * CurrencyRates.GetDataTable queries with the request's top count, filter, sort and page number.
 * ListResult.GetListResult then combines the table with the row and page counts into the string
 * returned with 200. A 200 is sent only when the connection holds no errors after the query;
 * otherwise the errors are returned with 400.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CurrencyRatesListController : ControllerBase
    {
        private readonly ILogger<CurrencyRatesListController> _logger;

        public CurrencyRatesListController(ILogger<CurrencyRatesListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostCurrencyRatesListFilter(CurrencyRatesListFilter currencyRatesListFilter)
        {
            List<CurrencyRateListItem> items = new List<CurrencyRateListItem>();
            DataBase oa_db;
            DPCC oDpccControl;
            string userId = "";
            string v = "";
            string v1 = "";
            string result = "";
            DateTime transactionTime = DateTime.MinValue;
            List<Error> lstErrors = new List<Error>();

            oa_db = new DataBase();
            oDpccControl = new DPCC();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // Connect fills v1 with the language of the logon; the error path below passes it to
                // CombineErrors.
                if (logOn.Connect(currencyRatesListFilter.Token, ref oa_db, ref v1))
                {
                    OA_BusinessObject.CurrencyRates currencyRate = new OA_BusinessObject.CurrencyRates();

                    // Each range bound is set only when supplied. An omitted bound leaves whatever
                    // value DPCC already holds.
                    if (currencyRatesListFilter.DiapazonStartDate != null)
                        oDpccControl.DiapazonStartDate = (DateTime)currencyRatesListFilter.DiapazonStartDate;

                    if (currencyRatesListFilter.DiapazonEndDate != null)
                        oDpccControl.DiapazonEndDate = (DateTime)currencyRatesListFilter.DiapazonEndDate;

                    if (currencyRatesListFilter.CurrenciesIDs!=null)
                        oDpccControl.CurrenciesIDs = currencyRatesListFilter.CurrenciesIDs;

                    // ShowDiapazon is switched on for every request, even when neither date was
                    // sent.
                    oDpccControl.ShowDiapazon = true;

                    DataTable dt = currencyRate.GetDataTable(oa_db, oDpccControl, currencyRatesListFilter.TopRecordsCount, currencyRatesListFilter.Filter, currencyRatesListFilter.Sort, currencyRatesListFilter.PageNumber);

                    // Success is judged by the error count on the connection, not by dt. A query
                    // that logs any error gives 400 even if a table came back.
                    if (oa_db.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();

                        // RowCount and PageCount are read from the business object after
                        // GetDataTable has filled them.
                        result = lr.GetListResult(currencyRate.RowCount, currencyRate.PageCount, currencyRatesListFilter.TopRecordsCount, currencyRatesListFilter.PageNumber, dt);


                        lr.Dispose();
                        lr = null;
                        if (dt != null)
                        {
                            dt = null;
                        }

                        currencyRate.Dispose();
                        oa_db.CloseDatabase();
                        oa_db.Dispose();
                        oDpccControl.Dispose();

                        return Ok(result);
                    }

                    // When errors were logged, the object is disposed and control falls through to
                    // the error response below.
                    currencyRate.Dispose();
                }

            }
            catch (Exception ex)
            {
                tools.AddError(oa_db, -1, ex.Message, "", "", "CurrencyRateListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            lstErrors = tools.CombineErrors(oa_db, v1);

            oa_db.CloseDatabase();
            oa_db.Dispose();
            return BadRequest(lstErrors);
        }

    }
}
