/*
 * Serves a POST request that returns one page of dual entries as a list string, limited to a date
 * range. After LogOn.Connect opens the DataBase from the token, a DPCC object takes whichever
 * range dates the request supplies and is passed to the dual-entries query together with the
 * paging, filter and sort values. If DB logs no errors, ListResult builds the response from the
 * table and the row and page counts and returns it with 200. Otherwise errors for the session are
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
    public class DualEntriesListController : ControllerBase
    {
        private readonly ILogger<DualEntriesListController> _logger;
        public DualEntriesListController(ILogger<DualEntriesListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostDPCCAndListFilter(OAWebAPI.Models.DPCCAndListFilter dPCCAndListFilter)
        {
            OA_BusinessObject.DataBase DB;
            String clientIP = "";
            String DB_ID = "";
            String sessionID = "";
            String errorStr = "";
            System.DateTime logTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> errors = new List<OAWebAPI.Models.Error>();

            DB = new OA_BusinessObject.DataBase();

            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LG = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (LG.Connect(dPCCAndListFilter.Token, ref DB, ref sessionID))
                {
                    #region DPCC
                    OA_BusinessObject.DPCC dPCC = new OA_BusinessObject.DPCC();
                    // Unlike the turnover endpoint, both dates are optional here; a missing date
                    // leaves the DPCC default in place instead of rejecting the request.
                    if (dPCCAndListFilter.DiapazonStartDate.HasValue)
                    {
                        dPCC.DiapazonStartDate = dPCCAndListFilter.DiapazonStartDate.Value;
                    }
                    if (dPCCAndListFilter.DiapazonEndDate.HasValue)
                    {
                        dPCC.DiapazonEndDate = dPCCAndListFilter.DiapazonEndDate.Value;
                    }
                    // The range is switched on even when neither date was sent, so the query then
                    // runs with whatever dates DPCC holds by default.
                    dPCC.ShowDiapazon = true;
                    #endregion DPCC

                    OA_BusinessObject.DualEntries lDualEntries = new OA_BusinessObject.DualEntries();
                    // The fixed false between the sort value and the page number is the same for
                    // every request to this endpoint.
                    DataTable DT = lDualEntries.GetDataTable(DB, dPCC, dPCCAndListFilter.TopRecordsCount, dPCCAndListFilter.Filter, dPCCAndListFilter.Sort, false, dPCCAndListFilter.PageNumber);

                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lListResult = new ListResult();
                        errorStr = lListResult.GetListResult(lDualEntries.RowCount, lDualEntries.PageCount, dPCCAndListFilter.TopRecordsCount, dPCCAndListFilter.PageNumber, DT);

                        lListResult.Dispose(); lListResult = null;
                        #region Dispose() & NULL dPCC
                        // dPCC and lDualEntries are released before returning, because the success
                        // path skips the shared tail.
                        if (dPCC != null)
                        {
                            dPCC.Dispose(); dPCC = null;
                        }
                        #endregion Dispose() & NULL dPCC
                        #region NULL DT      
                        if (DT != null)
                        {
                            DT = null;
                        }
                        #endregion NULL DT 
                        #region NULL P
                        lDualEntries.Dispose();
                        #endregion NULL P

                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(errorStr);
                    }

                    #region Dispose() & NULL dPCC
                    // When DB has logged errors, both business objects are disposed here before
                    // falling through to the shared error tail.
                    dPCC.Dispose();
                    #endregion Dispose() & NULL dPCC
                    #region Dispose() & NULL P
                    lDualEntries.Dispose();
                    #endregion Dispose() & NULL P
                }
            }
            catch (Exception exc)
            {
                // The exception is logged under the action name PostListProps, so that is the name
                // shown in the combined errors.
                T.AddError(DB, -1, exc.Message, "", "", "DualEntriesListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // This tail handles a failed connect, logged query errors and exceptions alike, and
            // closes and disposes DB before returning 400.
            errors = T.CombineErrors(DB, sessionID);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(errors);
        }
    }
}
