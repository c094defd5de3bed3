/*
 * Returns a paged memorial list for a required date range, with optional currency, cost centre and
 * cost unit filters, through one POST endpoint. After LogOn.Connect accepts the token, the
 * request's filter values are copied into an OA_BusinessObject.DPCC object. That object is passed
 * to Memorial.GetDataTable together with the memorial selection, level and paging values. A
 * missing start or end date is reported as an error and answered with 400 before any query runs.
 * Otherwise the table and its counts are formatted by ListResult and returned with 200, while
 * query errors and caught exceptions go back as a 400 error list.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route is api/MemorialList, and GroupName lists it under Accounting - Results in the API
    /// explorer.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Results")]
    public class MemorialListController : ControllerBase
    {
        private readonly ILogger<MemorialListController> _logger;

        public MemorialListController(ILogger<MemorialListController> logger)
        {
            this._logger = logger;
        }
        [HttpPost]
        public async Task<ActionResult<string>> PostMemorialListFilter(OAWebAPI.Models.MemorialListFilter memorialListFilter)
        {
            OA_BusinessObject.DataBase dataBase;
            // DPCC carries the date range and ID filters into Memorial.GetDataTable; it is created
            // together with the database so both validation exits can dispose it.
            OA_BusinessObject.DPCC oDPCC;

            string strToken = "";

            string strStartCatalogString = "";

            string strErrorTokenMessage = "";

            string strTrialBalanceListItem = "";

            DateTime dtmLastAccessDate = DateTime.MinValue;

            List<OAWebAPI.Models.Error> lstErrors = new List<OAWebAPI.Models.Error>();

            dataBase = new OA_BusinessObject.DataBase();
            oDPCC = new OA_BusinessObject.DPCC();

            var oTools = new OAWebAPI.Controllers.Tools();
            var oLogOn = new OAWebAPI.Controllers.LogOn();
            try
            {
                if (oLogOn.Connect(memorialListFilter.Token, ref dataBase, ref strErrorTokenMessage))
                {
                    // The dates are checked only after the token is accepted, so an
                    // unauthenticated request gets the token error rather than a missing-date
                    // error.
                    if (memorialListFilter.DiapazonStartDate == null)
                    {
                        // The validation message is stored on the database like any other error,
                        // so CombineErrors returns it in the same list format.
                        oTools.AddError(dataBase, -1, "DiapazonStartDate value not specified !", "", "", "MemorialController", "PostMemorialListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);

                        lstErrors = oTools.CombineErrors(dataBase, strErrorTokenMessage);
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        oDPCC.Dispose();
                        oTools = null;
                        return BadRequest(lstErrors);
                    }

                    if (memorialListFilter.DiapazonEndDate == null)
                    {
                        oTools.AddError(dataBase, -1, "DiapazonEndDate value not specified !", "", "", "MemorialController", "PostMemorialListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);

                        lstErrors = oTools.CombineErrors(dataBase, strErrorTokenMessage);
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        oDPCC.Dispose();
                        oTools = null;
                        return BadRequest(lstErrors);
                    }

                    // Each ID filter is copied only when supplied; a null list leaves the matching
                    // DPCC property as it was when the object was created.
                    if (memorialListFilter.CurrenciesIDs != null)
                    {
                        oDPCC.CurrenciesIDs = memorialListFilter.CurrenciesIDs;
                    }
                    if (memorialListFilter.CostCentreIDs != null)
                    {
                        oDPCC.CostCentreIDs = memorialListFilter.CostCentreIDs;
                    }
                    if (memorialListFilter.CostUnitIDs != null)
                    {
                        oDPCC.CostUnitIDs = memorialListFilter.CostUnitIDs;
                    }
                    // The null checks above guarantee that both dates have values by the time
                    // .Value is read here.
                    oDPCC.DiapazonStartDate = memorialListFilter.DiapazonStartDate.Value;
                    oDPCC.DiapazonEndDate = memorialListFilter.DiapazonEndDate.Value;
                    // ShowDiapazon is set to true on every request, alongside the range.
                    oDPCC.ShowDiapazon = true;

                    OA_BusinessObject.Memorial oMemorial = new OA_BusinessObject.Memorial();

                    // Unlike the other list endpoints, this query takes the DPCC filter plus the
                    // Memorial and Level values from the body and has no filter or sort string.
                    System.Data.DataTable dtbl = oMemorial.GetDataTable(dataBase, oDPCC, memorialListFilter.Memorial, memorialListFilter.Level, memorialListFilter.TopRecordsCount, memorialListFilter.PageNumber);
                    // Any error that GetDataTable records on the database routes the request to
                    // the 400 path, even if a table was returned.
                    if (dataBase.ErrorsCount() == 0)
                    {
                        ListResult oListResult = new ListResult();
                        // The row and page totals come from the Memorial object after the query,
                        // and the paging values come from the request.
                        strTrialBalanceListItem = oListResult.GetListResult(oMemorial.RowCount, oMemorial.PageCount, memorialListFilter.TopRecordsCount, memorialListFilter.PageNumber, dtbl);
                        oListResult.Dispose();
                        oListResult = null;
                        if (dtbl != null)
                        {
                            dtbl = null;
                        }
                        oMemorial.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        oDPCC.Dispose();
                        return Ok(strTrialBalanceListItem);
                    }
                    // Only the memorial is released here; the database stays open so CombineErrors
                    // can read the query errors.
                    oMemorial.Dispose();
                }

            }
            catch (Exception ex)
            {
                oTools.AddError(dataBase, -1, ex.Message, "", "", "MemorialController", "PostMemorialListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // This path is reached on a rejected token, on query errors, or after an exception was
            // recorded by the catch block.
            lstErrors = oTools.CombineErrors(dataBase, strErrorTokenMessage);

            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(lstErrors);
        }

    }
}
