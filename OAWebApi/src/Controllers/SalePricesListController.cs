/*
 * Lists sale prices valid on a given date, with optional currency, cost centre and cost unit
 * filters, over HTTP POST. After logon, the request's options are copied onto a DPCC object, which
 * SalePrices.GetDataTable takes together with the usual top count, filter, sort and page number.
 * ListResult turns the page into the string returned with 200. A missing date is rejected with its
 * own error and 400 before any read, and other failures reach the shared exit that returns the
 * collected errors with 400.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OA_BusinessObject;
using System.Data;
using System.Collections.Generic;


namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Route api/SalePricesList; the filter body carries the token, date, ID lists and paging
    /// values.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class SalePricesListController : ControllerBase
    {
        private readonly ILogger<SalePricesListController> _logger;

        public SalePricesListController(ILogger<SalePricesListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<String>> PostListProps(SalePricesListFilter salePricesListFilter)
        {
            DataBase DB;
            // SPs holds the query options passed to GetDataTable; it is a separate object from
            // SP2, which performs the read.
            DPCC SPs;
            string sError = "", sWarning = "", sLogOn = "", sListResult = "";
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> lErrors = new List<Error>();
            DB = new DataBase();
            SPs = new DPCC();
            Tools TL = new Tools();
            LogOn LG = new LogOn();

            try
            {
                if (LG.Connect(salePricesListFilter.Token, ref DB, ref sLogOn))
                {
                    // Date is the one required option; the check runs only after a successful
                    // logon, so a bad token is reported before a missing date.
                    if (!salePricesListFilter.Date.HasValue)
                    {
                        // The error is recorded on DB so CombineErrors returns it in the same list
                        // format as every other failure.
                        TL.AddError(DB, -1, "Date value not specified !", "", "", "SalePricesListController", "PostSalePricesw2ListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        lErrors = TL.CombineErrors(DB, sLogOn);
                        DB.CloseDatabase();
                        DB.Dispose();
                        SPs.Dispose();
                        TL = null;

                        return BadRequest(lErrors);
                    }

                    SalePrices SP2 = new SalePrices();
                    SPs.Date = salePricesListFilter.Date.Value;

                    // Each ID list is copied only when sent; a null list leaves the DPCC default
                    // in place rather than setting null.
                    if (salePricesListFilter.CurrenciesIDs != null)
                    {
                        SPs.CurrenciesIDs = salePricesListFilter.CurrenciesIDs;
                    }

                    if (salePricesListFilter.CostCentreIDs != null)
                    {
                        SPs.CostCentreIDs = salePricesListFilter.CostCentreIDs;
                    }

                    if (salePricesListFilter.CostUnitIDs != null)
                    {
                        SPs.CostUnitIDs = salePricesListFilter.CostUnitIDs;
                    }

                    // Always true here, so the request has no way to turn this option off.
                    SPs.ShowZeroResults = true;
                    // Both the DPCC options and the paging values reach the read; RowCount and
                    // PageCount are taken from SP2 afterwards.
                    DataTable dt = SP2.GetDataTable(DB, SPs, salePricesListFilter.TopRecordsCount, salePricesListFilter.Filter, salePricesListFilter.Sort, salePricesListFilter.PageNumber);

                    // Success is judged by errors recorded on DB during the read, not by dt.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        sListResult = LR.GetListResult(SP2.RowCount, SP2.PageCount, salePricesListFilter.TopRecordsCount, salePricesListFilter.PageNumber, dt);
                        LR.Dispose();
                        LR = null;

                        if (dt != null)
                        {
                            dt = null;
                        }

                        SP2.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(sListResult);
                    }

                    SP2.Dispose();
                }
            }
            catch (Exception ex)
            {
                TL.AddError(DB, -1, ex.Message, "", "", "SalePricesListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a refused logon, a read that logged errors, or a caught exception.
            lErrors = TL.CombineErrors(DB, sLogOn);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }
    }
}
