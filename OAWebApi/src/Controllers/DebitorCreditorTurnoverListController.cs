/*
 * Serves a POST request that returns debitor/creditor turnovers for a date range as one page of a
 * list string. After LogOn.Connect opens the DataBase from the token, the request fields are
 * copied into a DPCC object. DPCC is the period and cost-centre filter passed to the turnover
 * query. Both range dates are required, and each missing one ends the request at once with its own
 * 400 error. The optional lists and the zero-result flag override DPCC only when the caller sends
 * them. The query result is returned with 200 when DB logs no errors; otherwise errors are
 * combined and returned with 400.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Models;
using System.Data;
using LogOn = OAWebAPI.Controllers.LogOn;
using Tools = OAWebAPI.Controllers.Tools;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Results")]
    public class DebitorCreditorTurnoverListController : ControllerBase
    {
        private readonly ILogger<DebitorCreditorTurnoverListController> _logger;
        public DebitorCreditorTurnoverListController(ILogger<DebitorCreditorTurnoverListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostDebitorCreditorTurnoversListFilter(OAWebAPI.Models.DebitorCreditorTurnoversListFilter debitorCreditorTurnoversListFilter)
        {
            OA_BusinessObject.DataBase DB;
            // Carries the date range, currency, cost centre and cost unit selections and the
            // zero-result switch into the turnover query.
            OA_BusinessObject.DPCC dPCC;
            String clientIP = "";
            String DB_ID = "";
            String sessionID = "";
            String errorStr = "";
            System.DateTime logTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> errors = new List<OAWebAPI.Models.Error>();

            DB = new OA_BusinessObject.DataBase();
            dPCC = new OA_BusinessObject.DPCC();

            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LG = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (LG.Connect(debitorCreditorTurnoversListFilter.Token, ref DB, ref sessionID))
                {
                    #region DPCC.DiapazonStartDate dand DPCC.DiapazonEndDate    
                    // The start date is checked first. If both dates are missing, only the
                    // start-date error is reported, because this branch returns before the end
                    // date is checked.
                    if (!debitorCreditorTurnoversListFilter.DiapazonStartDate.HasValue)
                    {
                        T.AddError(DB, -1, "DiapazonStartDate value not specified !", "", "", "DebitorCreditorTurnoversListController", "PostDebitorCreditorTurnoversListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        // Errors are combined and DB and dPCC are released here, because this
                        // return does not pass through the shared tail.
                        errors = T.CombineErrors(DB, sessionID);
                        DB.CloseDatabase();
                        DB.Dispose();
                        dPCC.Dispose();
                        T = null;
                        return BadRequest(errors);
                    }

                    if (!debitorCreditorTurnoversListFilter.DiapazonEndDate.HasValue)
                    {
                        T.AddError(DB, -1, "DiapazonEndDate value not specified !", "", "", "DebitorCreditorTurnoversListController", "PostDebitorCreditorTurnoversListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        errors = T.CombineErrors(DB, sessionID);
                        DB.CloseDatabase();
                        DB.Dispose();
                        dPCC.Dispose();
                        T = null;
                        return BadRequest(errors);
                    }

                    // Both dates are known to have values at this point, so .Value cannot throw.
                    dPCC.DiapazonStartDate = debitorCreditorTurnoversListFilter.DiapazonStartDate.Value;
                    dPCC.DiapazonEndDate = debitorCreditorTurnoversListFilter.DiapazonEndDate.Value;
                    // The range is always switched on here, because both dates have been checked.
                    dPCC.ShowDiapazon = true;

                    // A null list leaves whatever DPCC holds by default, so omitting a list in the
                    // request does not clear it.
                    if (debitorCreditorTurnoversListFilter.CurrenciesIDs != null)
                    {
                        dPCC.CurrenciesIDs = debitorCreditorTurnoversListFilter.CurrenciesIDs;
                    }

                    if (debitorCreditorTurnoversListFilter.CostCentreIDs != null)
                    {
                        dPCC.CostCentreIDs = debitorCreditorTurnoversListFilter.CostCentreIDs;
                    }

                    if (debitorCreditorTurnoversListFilter.CostUnitIDs != null)
                    {
                        dPCC.CostUnitIDs = debitorCreditorTurnoversListFilter.CostUnitIDs;
                    }

                    // ShowZeroResults is copied only when the request supplies it; otherwise the
                    // DPCC default applies.
                    if (debitorCreditorTurnoversListFilter.ShowZeroResults.HasValue)
                    {
                        dPCC.ShowZeroResults = debitorCreditorTurnoversListFilter.ShowZeroResults.Value;
                    }
                    #endregion DPCC.DiapazonStartDate dand DPCC.DiapazonEndDate

                     OA_BusinessObject.DebitorCreditorTurnover lDT = new OA_BusinessObject.DebitorCreditorTurnover();

                    // Besides the DPCC filter, the Compressed flag from the request and an empty
                    // trailing string are passed along with the usual paging, filter and sort
                    // values.
                    DataTable DT = lDT.GetDataTable(DB, dPCC, debitorCreditorTurnoversListFilter.Compressed, debitorCreditorTurnoversListFilter.TopRecordsCount, debitorCreditorTurnoversListFilter.Filter, debitorCreditorTurnoversListFilter.Sort, debitorCreditorTurnoversListFilter.PageNumber, "");

                    // As in the other list endpoints, an error logged on DB during the query, not
                    // the table itself, decides between the 200 and 400 responses.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lListResult = new ListResult();
                        errorStr = lListResult.GetListResult(lDT.RowCount, lDT.PageCount, debitorCreditorTurnoversListFilter.TopRecordsCount, debitorCreditorTurnoversListFilter.PageNumber, DT);

                        lListResult.Dispose(); lListResult = null;
                        #region NULL DT      
                        if (DT != null)
                        {
                            DT = null;
                        }
                        #endregion NULL DT 

                        lDT.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();
                        // dPCC is released only after the list string has been built, since the
                        // query no longer needs it at that point.
                        dPCC.Dispose();

                        return Ok(errorStr);
                    }

                    #region Dispose() & NULL DT       
                    lDT.Dispose();
                    #endregion Dispose() & NULL DT 
                }
            }
            catch (Exception exc)
            {
                // Any exception, including one thrown while copying the filter or running the
                // query, is logged on DB and then reported by the tail below.
                T.AddError(DB, -1, exc.Message, "", "", "DebitorCreditorTurnoversListController", "PostDebitorCreditorTurnoversListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed connect, a query that logged errors, or an exception; the
            // errors for the session are returned with 400.
            errors = T.CombineErrors(DB, sessionID);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(errors);
        }
    }
}
