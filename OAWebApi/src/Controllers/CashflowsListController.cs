/*
 * Returns a paged cashflow report over POST. After LogOn.Connect accepts the token, both range
 * dates are required, and a missing one produces its own 400 at once. The optional currency, cost
 * centre, cost unit and zero-result settings are copied onto a DPCC instance along with the range,
 * and Cashflow.GetDataTable reads the report for the requested report type and page. ListResult
 * packages the table with Cashflow's row and page counts into the 200 response string. Refused
 * tokens, recorded errors and exceptions all share one 400 path built by Tools.CombineErrors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.AspNetCore.Mvc;

using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Results")]
    public class CashflowsListController : ControllerBase
    {
        private readonly ILogger<CashflowsListController> _logger;
       
        public CashflowsListController(ILogger<CashflowsListController> logger)
        {
            _logger = logger;            
        }


        #region POST

        // POST: api/CashflowsList
        [HttpPost]
        public async Task<ActionResult<string>> PostCashflowsListFilter(CashflowsListFilter cashflowsListFilter)
        {
            DataBase s;
            DPCC x;            
            string res = "";
            string scode = "";
            string message = "";
            string token = "";
            DateTime expiration = DateTime.MinValue;
            List<OAWebAPI.Models.Error> OAErrors = new List<OAWebAPI.Models.Error>();

            s = new DataBase();
            x = new DPCC();
            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn l = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (l.Connect(cashflowsListFilter.Token, ref s, ref token))
                {
                    // This check runs before any report work, so a request without a start date
                    // stops here. The end-date check below follows the same pattern, so when both
                    // dates are missing only the start date is reported.
                    if (!cashflowsListFilter.DiapazonStartDate.HasValue)
                    {
                        t.AddError(s, -1, "DiapazonStartDate value not specified !", "", "", "CashflowsListController", "PostCashflowsListFilter",
                            "JaldaDorWebService", "JaldaDor",
                            ErrorTypeENUM.ErrorType_Error);

                        OAErrors = t.CombineErrors(s, token);

                        s.CloseDatabase();
                        s.Dispose();
                        x.Dispose();
                        t = null;

                        return BadRequest(OAErrors);
                    }
                    if (!cashflowsListFilter.DiapazonEndDate.HasValue)
                    {
                        t.AddError(s, -1, "DiapazonEndDate value not specified !", "", "", "CashflowsListController", "PostCashflowsListFilter",
                            "JaldaDorWebService", "JaldaDor",
                            ErrorTypeENUM.ErrorType_Error);

                        OAErrors = t.CombineErrors(s, token);

                        s.CloseDatabase();
                        s.Dispose();
                        x.Dispose();
                        t = null;

                        return BadRequest(OAErrors);
                    }                    

                    Cashflow cashflow = new Cashflow();

                    // Each optional filter is copied only when it is supplied, so a null in the
                    // request leaves whatever the DPCC instance holds from construction.
                    if (cashflowsListFilter.CurrenciesIDs != null)
                    {
                        x.CurrenciesIDs = cashflowsListFilter.CurrenciesIDs;
                    }
                    if(cashflowsListFilter.CostCentreIDs != null)
                    {
                        x.CostCentreIDs = cashflowsListFilter.CostCentreIDs;
                    }
                    if (cashflowsListFilter.CostUnitIDs != null)
                    {
                        x.CostUnitIDs = cashflowsListFilter.CostUnitIDs;
                    }
                    // ShowZeroResults is nullable, so it is tested for null before Value is read.
                    if (cashflowsListFilter.ShowZeroResults != null)
                    {
                        x.ShowZeroResults = cashflowsListFilter.ShowZeroResults.Value;
                    }

                    // Reading Value cannot throw here, because both dates were confirmed present
                    // above.
                    x.DiapazonStartDate = cashflowsListFilter.DiapazonStartDate.Value;
                    x.DiapazonEndDate = cashflowsListFilter.DiapazonEndDate.Value;
                    // This is set to true on every request, whatever the request contains.
                    x.ShowDiapazon = true;

                    // The DPCC instance carries the filters and the range, while report type,
                    // record count and page number are passed as separate arguments.
                    DataTable dt = cashflow.GetDataTable(s, x, cashflowsListFilter.ReportType, cashflowsListFilter.TopRecordsCount, cashflowsListFilter.PageNumber);

                    // Success depends only on the DataBase error count. A recorded error sends
                    // control through the else branch to the 400 path even when a table was
                    // returned.
                    if (s.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();

                        res = LR.GetListResult(cashflow.RowCount, cashflow.PageCount, cashflowsListFilter.TopRecordsCount, cashflowsListFilter.PageNumber, dt);

                        LR.Dispose();
                        LR = null;

                        if (dt != null)
                        {
                            dt = null;
                        }

                        cashflow.Dispose();

                        s.CloseDatabase();
                        s.Dispose();
                        x.Dispose();

                        return Ok(res);
                    }
                    else
                    {
                        cashflow.Dispose();
                    }
                }
            }
            catch(Exception e)
            {
                // Exceptions are recorded rather than rethrown, so they reach the client through
                // the same 400 path as the other failures.
                t.AddError(s, -1, e.Message, "", "", "CashflowsListController", "PostCashflowsListFilter",
                            "JaldaDorWebService", "JaldaDor",
                            ErrorTypeENUM.ErrorType_Error);
            }

            // This is reached after a refused token, recorded errors or a caught exception. The
            // missing-date branches above have already returned before this point.
            OAErrors = t.CombineErrors(s, token);

            s.CloseDatabase();
            s.Dispose();

            return BadRequest(OAErrors);
        }

        #endregion
    }
}
