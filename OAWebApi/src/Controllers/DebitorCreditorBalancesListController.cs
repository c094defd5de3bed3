/*
 * Returns debtor and creditor balances as of a required date through POST
 * api/DebitorCreditorBalancesList. After Connect succeeds, the date goes into a DPCC filter
 * together with the optional currency, cost-centre and cost-unit ID lists and the ShowZeroResults
 * flag. DebitorCreditorBalances.GetDataTable receives that filter plus ParentAccounts, top count,
 * filter, sort and page number. ListResult.GetListResult turns the table and counts into the
 * string returned with 200, but only when the connection holds no errors. Otherwise the collected
 * errors are returned with 400.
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
    [ApiExplorerSettings(GroupName = "Accounting - Results")]
    public class DebitorCreditorBalancesListController : ControllerBase
    {
        private readonly ILogger<DebitorCreditorBalancesListController> _logger;

        public DebitorCreditorBalancesListController(ILogger<DebitorCreditorBalancesListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostDebitorCreditorBalancesListFilter(DebitorCreditorBalancesListFilter debitorCreditorBalancesListFilter)
        {
            DataBase oa_db;
            DPCC oDpccControl;
            string v1 = "";
            string v2 = "";
            string userId = "";
            string result = "";
            DateTime transactionTime = DateTime.MinValue;
            List<Error> lstErrors = new List<Error>();

            oa_db = new DataBase();
            oDpccControl = new DPCC();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                if (logOn.Connect(debitorCreditorBalancesListFilter.Token, ref oa_db, ref userId))
                {
                    // Date is the only required field. Without it, an error is recorded on the
                    // connection and 400 is returned before any query, with the connection and
                    // DPCC released first.
                    if (debitorCreditorBalancesListFilter.Date == null)
                    {
                        tools.AddError(oa_db, -1, "Date value not specified !", "", "", "DebitorCreditorBalancesListController", "PostDebitorCreditorBalancesListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        lstErrors = tools.CombineErrors(oa_db, userId);

                        oa_db.CloseDatabase();
                        oa_db.Dispose();
                        oDpccControl.Dispose();
                        tools = null;
                        return BadRequest(lstErrors);
                    }

                    OA_BusinessObject.DebitorCreditorBalances debitorCreditorBalances = new OA_BusinessObject.DebitorCreditorBalances();

                    // The cast cannot throw here, because the null case returned above.
                    oDpccControl.Date = (DateTime)debitorCreditorBalancesListFilter.Date;

                    // Each optional list is copied only when present. An omitted one leaves DPCC's
                    // current value in place.
                    if (debitorCreditorBalancesListFilter.CurrenciesIDs != null)
                        oDpccControl.CurrenciesIDs = debitorCreditorBalancesListFilter.CurrenciesIDs;

                    if (debitorCreditorBalancesListFilter.CostCentreIDs != null)
                        oDpccControl.CostCentreIDs = debitorCreditorBalancesListFilter.CostCentreIDs;

                    if (debitorCreditorBalancesListFilter.CostUnitIDs != null)
                        oDpccControl.CostUnitIDs = debitorCreditorBalancesListFilter.CostUnitIDs;

                    // ShowZeroResults overrides DPCC only when the request sends it.
                    if (debitorCreditorBalancesListFilter.ShowZeroResults != null)
                        oDpccControl.ShowZeroResults = (bool)debitorCreditorBalancesListFilter.ShowZeroResults;

                    // ParentAccounts goes straight to GetDataTable and is not placed on the DPCC
                    // filter like the other options.
                    DataTable dt = debitorCreditorBalances.GetDataTable(oa_db, oDpccControl, debitorCreditorBalancesListFilter.ParentAccounts, debitorCreditorBalancesListFilter.TopRecordsCount, debitorCreditorBalancesListFilter.Filter, debitorCreditorBalancesListFilter.Sort, debitorCreditorBalancesListFilter.PageNumber);

                    // As in the other lists, success depends on the connection's error count after
                    // the query, not on whether dt is null.
                    if (oa_db.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();

                        result = lr.GetListResult(debitorCreditorBalances.RowCount, debitorCreditorBalances.PageCount, debitorCreditorBalancesListFilter.TopRecordsCount, debitorCreditorBalancesListFilter.PageNumber, dt);

                        lr.Dispose();
                        lr = null;
                        if (dt != null)
                        {
                            dt = null;
                        }

                        debitorCreditorBalances.Dispose();
                        oa_db.CloseDatabase();
                        oa_db.Dispose();
                        oDpccControl.Dispose();

                        return Ok(result);
                    }

                    // When errors were logged, only the business object is disposed here. The
                    // connection is closed on the shared error path below.
                    debitorCreditorBalances.Dispose();
                }

            }
            catch (Exception ex)
            {
                tools.AddError(oa_db, -1, ex.Message, "", "", "DebitorCreditorBalancesListController", "PostDebitorCreditorBalancesListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a rejected token, a query that logged errors or a caught exception.
            // All three return the same combined error list with 400.
            lstErrors = tools.CombineErrors(oa_db, userId);

            oa_db.CloseDatabase();
            oa_db.Dispose();
            return BadRequest(lstErrors);
        }

    }
}
