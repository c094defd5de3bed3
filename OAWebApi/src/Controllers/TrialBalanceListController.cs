/*
 * Serves the trial balance listing over POST. It checks the caller's token, requires a date,
 * copies the optional filters onto a DPCC object, asks the TrialBalance business object for one
 * page of rows, and returns that page serialized by ListResult. Every step records its errors
 * against the DataBase instance, so the shared tail after the try block can turn whatever was
 * recorded into a 400 response with the combined error list. The database is opened through
 * LogOn.Connect and is closed and disposed before each return.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using GalmeBex;
using System.Data;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// ИЗВАРШВАНЕ ⇒ Оборотна ведомост
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Results")]

    public class TrialBalanceListController : ControllerBase
    {
        private readonly ILogger<TrialBalanceListController> _logger;

        public TrialBalanceListController(ILogger<TrialBalanceListController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// ИЗВАРШВАНЕ ⇒ ИЗВАРШВАНЕ ⇒ ОБОРОТНА ВЕДОМОСТ ⇒ Връща резултат според зададения филтър
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostTrialBalanceListFilter(OAWebAPI.Models.TrialBalanceListFilter trialBalanceListFilter)
        {
            DataBase db = null;
            DPCC dbpcc = null;
            string IPAddress = "";
            string userUID = "";
            string anotherParameters = "";
            string Result = "";
            DateTime DateOfService = DateTime.MinValue;
            List<Error> ErrorsList = new List<Error>();

            db = new DataBase();
            dbpcc = new DPCC();
            Tools t = new Tools();
            LogOn lg = new LogOn();
            try
            {
                // Connect receives the request token and fills db and anotherParameters by
                // reference. When it returns false nothing else runs and control drops to the
                // error tail, which passes anotherParameters on to CombineErrors.
                if (lg.Connect(trialBalanceListFilter.Token, ref db, ref anotherParameters))
                {
                    // Date is the one required filter. Testing it here keeps the .Value read below
                    // from throwing InvalidOperationException, and this early return closes the
                    // database itself instead of using the tail.
                    if (trialBalanceListFilter.Date == null)
                    {
                        t.AddError(db, -1, "Date value not specified !", "", "", "TrialBalanceController", "PostTrialBalanceFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        ErrorsList = t.CombineErrors(db, anotherParameters);
                        db.CloseDatabase();
                        db.Dispose();
                        dbpcc.Dispose();
                        t = null;
                        return BadRequest(ErrorsList);
                    }

                    OA_BusinessObject.TrialBalance tb = new OA_BusinessObject.TrialBalance();


                    // Each optional filter is copied only when the client sent it, so an omitted
                    // field keeps the value DPCC was created with rather than being overwritten
                    // with null.
                    dbpcc.Date = trialBalanceListFilter.Date.Value;
                    if (trialBalanceListFilter.CurrenciesIDs != null)
                    {
                        dbpcc.CurrenciesIDs = trialBalanceListFilter.CurrenciesIDs;
                    }
                    if (trialBalanceListFilter.CostCentreIDs != null)
                    {
                        dbpcc.CostCentreIDs = trialBalanceListFilter.CostCentreIDs;
                    }
                    if (trialBalanceListFilter.CostUnitIDs != null)
                    {
                        dbpcc.CostUnitIDs = trialBalanceListFilter.CostUnitIDs;
                    }
                    if (trialBalanceListFilter.ShowZeroResults != null)
                    {
                        dbpcc.ShowZeroResults = trialBalanceListFilter.ShowZeroResults.Value;
                    }


                    // TopRecordsCount and PageNumber select the page. RowCount and PageCount on tb
                    // are read only after this call, so it must run first.
                    DataTable dt = tb.GetDataTable(db, dbpcc, trialBalanceListFilter.TopRecordsCount, trialBalanceListFilter.PageNumber);

                    // A query failure shows up as the error count on db, not as an exception. A
                    // non-zero count disposes tb and sends the request to the error tail.
                    if (db.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        Result = lr.GetListResult(tb.RowCount, tb.PageCount, trialBalanceListFilter.TopRecordsCount, trialBalanceListFilter.PageNumber, dt);
                        lr.Dispose();
                        lr = null;
                        if (dt != null)
                        {
                            dt = null;
                        }
                        tb.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        dbpcc.Dispose();
                        return Ok(Result);
                    }
                    else
                    {
                        tb.Dispose();
                    }
                }

            }
            catch (Exception ex)
            {
                // An unexpected exception is recorded with its message only, then handled by the
                // same tail as a rejected token or a failed query.
                t.AddError(db, -1, ex.Message, "", "", "TrialBalanceController", "PostTrialBalanceFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            ErrorsList = t.CombineErrors(db, anotherParameters);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorsList);
        }

    }
}
