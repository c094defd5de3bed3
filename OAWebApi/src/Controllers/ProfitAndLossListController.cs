/*
 * Returns one page of profit-and-loss results for a date range, as a string that ListResult
 * builds. The handler checks the token with LogOn.Connect and requires both range dates. It copies
 * the optional currency, cost-centre, cost-unit and zero-result filters into a DPCC settings
 * object, then passes that object, the page size and the page number to
 * ProfitAndLoss.GetDataTable. Success is judged by the database's error count after that call;
 * every failure ends in 400 with the errors Tools.CombineErrors gathers.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using GalmeBex;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Routed at api/ProfitAndLossList; the filter comes in the POST body, and this POST only reads
    /// data.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Results")]

    public class ProfitAndLossListController:ControllerBase
    {
        private readonly ILogger<ProfitAndLossListController> _logger;

        public ProfitAndLossListController(ILogger<ProfitAndLossListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostProfitAndLossListFilter(OAWebAPI.Models.ProfitAndLossListFilter profitAndLossListFilter)
        {
            // cDataBase goes to Connect by ref, and the instance Connect leaves is the one used
            // for querying, error logging and closing.
            DataBase cDataBase = null;
            DPCC cDPCC = null;
            string sComputerName = "";
            string sUserName = "";
            string sLogKey = "";

            DateTime dLogEntryDateTime = DateTime.MinValue;
            
            System.Collections.Generic.List<OAWebAPI.Models.Error> oErrors = new System.Collections.Generic.List<OAWebAPI.Models.Error>();

            cDataBase = new DataBase();
            // DPCC gathers the report settings; it is created before the try so that the early
            // returns can dispose it.
            cDPCC = new DPCC();

            OAWebAPI.Controllers.Tools cTools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn cLogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (cLogOn.Connect(profitAndLossListFilter.Token, ref cDataBase, ref sLogKey))
                {
                    // A missing start date logs a message through AddError so that CombineErrors
                    // includes it, then returns 400. Example: a filter with DiapazonStartDate set
                    // and DiapazonEndDate null passes this check and fails the next one with the
                    // end-date message.
                    if (profitAndLossListFilter.DiapazonStartDate==null)
                    {
                        cTools.AddError(cDataBase, -1, "DiapazonStartDate value not specified !", "", "", "ProfitAndLossController", "PostProfitAndLossListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);

                        oErrors = cTools.CombineErrors(cDataBase, sLogKey);

                        cDataBase.CloseDatabase();
                        cDataBase.Dispose();
                        cDPCC.Dispose();
                        cTools = null;

                        return BadRequest(oErrors);

                    }

                    if (profitAndLossListFilter.DiapazonEndDate==null)
                    {
                        cTools.AddError(cDataBase, -1, "DiapazonEndDate value not specified !", "", "", "ProfitAndLossController", "PostProfitAndLossListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);

                        oErrors = cTools.CombineErrors(cDataBase, sLogKey);

                        cDataBase.CloseDatabase();
                        cDataBase.Dispose();
                        cDPCC.Dispose();
                        cTools = null;

                        return BadRequest(oErrors);
                    }

                    // Optional filters are copied only when sent; a null leaves whatever value
                    // cDPCC already holds.
                    if (profitAndLossListFilter.CurrenciesIDs != null) { cDPCC.CurrenciesIDs = profitAndLossListFilter.CurrenciesIDs; }


                    if (profitAndLossListFilter.CostCentreIDs !=null) {cDPCC.CostCentreIDs = profitAndLossListFilter.CostCentreIDs;}

                    if (profitAndLossListFilter.CostUnitIDs != null) {cDPCC.CostUnitIDs = profitAndLossListFilter.CostUnitIDs;}

                    if (profitAndLossListFilter.ShowZeroResults != null) { cDPCC.ShowZeroResults = (bool)profitAndLossListFilter.ShowZeroResults; }

                    // These nullable casts cannot throw, because both null cases have already
                    // returned above.
                    cDPCC.DiapazonStartDate = (DateTime)profitAndLossListFilter.DiapazonStartDate;

                    cDPCC.DiapazonEndDate = (DateTime)profitAndLossListFilter.DiapazonEndDate;

                    // ShowDiapazon is set to true on every request to this endpoint.
                    cDPCC.ShowDiapazon = true;

                    ProfitAndLoss oProfitAndLoss = new ProfitAndLoss();
                    // TopRecordsCount and PageNumber are passed through unchanged, and the last
                    // two arguments are fixed at false for this endpoint.
                    DataTable oDBTable = oProfitAndLoss.GetDataTable(cDataBase, cDPCC, profitAndLossListFilter.TopRecordsCount, profitAndLossListFilter.PageNumber, false,false);

                    // Success is decided by the database's error count, not by oDBTable, so errors
                    // logged during GetDataTable send the request to the 400 path even if a table
                    // came back.
                    if(cDataBase.ErrorsCount() == 0)
                    {
                        string sResult;
                        ListResult cListResult = new ListResult();
                        // RowCount and PageCount are read from oProfitAndLoss after the query and
                        // combined with the caller's paging values and the table into the string
                        // returned with 200.
                        sResult=cListResult.GetListResult(oProfitAndLoss.RowCount, oProfitAndLoss.PageCount, profitAndLossListFilter.TopRecordsCount, profitAndLossListFilter.PageNumber, oDBTable);

                        cListResult.Dispose();
                        cListResult = null;

                        if (oDBTable !=null) { oDBTable=null;}

                        oProfitAndLoss.Dispose();

                        cDataBase.CloseDatabase();
                        cDataBase.Dispose();
                        cDPCC.Dispose();

                        return Ok(sResult);
                    }

                    oProfitAndLoss.Dispose();
                
                }

            }
            catch (Exception ex)
            {
                cTools.AddError(cDataBase, -1, ex.Message, "", "", "ProfitAndLossController", "PostProfitAndLossListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }
            
            // Shared end for a refused token, a nonzero error count or a caught exception; errors
            // are combined before the database is closed.
            oErrors = cTools.CombineErrors(cDataBase, sLogKey);

            cDataBase.CloseDatabase();
            cDataBase.Dispose();

            return BadRequest(oErrors);
        }
    }
}
