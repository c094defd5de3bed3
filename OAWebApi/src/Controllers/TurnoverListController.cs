/*
 * Lists account turnovers for a date range over POST. The action checks the token and requires
 * both range dates. It copies the optional currency, cost centre, cost unit, zero-result and
 * internal-turn settings onto a DPCC object, then has the Turnover business object return a page
 * of rows that ListResult serializes. Errors are gathered on the DataBase instance and returned
 * together as a 400 response by the tail after the try block.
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
    /// ИЗВАРШВАНЕ ⇒ Обороти
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Results")]

    public class TurnoverListController : ControllerBase
    {
        private readonly ILogger<TurnoverListController> _logger;

        public TurnoverListController(ILogger<TurnoverListController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// ИЗВАРШВАНЕ ⇒ ОБОРОТИ ⇒ СПИСЪК ⇒ Връща резултат според зададения филтър
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostTurnoverListFilter(OAWebAPI.Models.TurnoverListFilter turnoverListFilter)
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
            int SessionID = 0;
            try
            {
                // Connect fills db and anotherParameters by reference, and that string is passed
                // to CombineErrors on every error path.
                if (lg.Connect(turnoverListFilter.Token, ref db, ref anotherParameters))
                {
                    // The two dates are checked one at a time, each with its own early return, so
                    // a request missing both gets back only the DiapazonStartDate error. Both
                    // checks also guard the .Value reads further down.
                    if (turnoverListFilter.DiapazonStartDate == null)
                    {
                        t.AddError(db, -1, "DiapazonStartDate value not specified !", "", "", "TurnoverController", "PostTurnoverFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        ErrorsList = t.CombineErrors(db, anotherParameters);
                        db.CloseDatabase();
                        db.Dispose();
                        dbpcc.Dispose();
                        t = null;
                        return BadRequest(ErrorsList);
                    }
                    if (turnoverListFilter.DiapazonEndDate == null)
                    {
                        t.AddError(db, -1, "DiapazonEndDate value not specified !", "", "", "TurnoverController", "PostTurnoverFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        ErrorsList = t.CombineErrors(db, anotherParameters);
                        db.CloseDatabase();
                        db.Dispose();
                        dbpcc.Dispose();
                        t = null;
                        return BadRequest(ErrorsList);
                    }
                    // Optional settings are copied only when present, leaving the DPCC defaults
                    // for anything the client omitted.
                    if (turnoverListFilter.CurrenciesIDs != null)
                    {
                        dbpcc.CurrenciesIDs = turnoverListFilter.CurrenciesIDs;
                    }
                    if (turnoverListFilter.CostCentreIDs != null)
                    {
                        dbpcc.CostCentreIDs = turnoverListFilter.CostCentreIDs;
                    }
                    if (turnoverListFilter.CostUnitIDs != null)
                    {
                        dbpcc.CostUnitIDs = turnoverListFilter.CostUnitIDs;
                    }
                    if (turnoverListFilter.ShowZeroResults != null)
                    {
                        dbpcc.ShowZeroResults = turnoverListFilter.ShowZeroResults.Value;
                    }
                    if (turnoverListFilter.IncludeInternalTurns != null)
                    {
                        dbpcc.IncludeInternalTurns = turnoverListFilter.IncludeInternalTurns.Value;
                    }
                    // The range dates are written after the optional settings, and ShowDiapazon is
                    // always set to true, so every query from this action runs over the requested
                    // range.
                    dbpcc.DiapazonStartDate = turnoverListFilter.DiapazonStartDate.Value;
                    dbpcc.DiapazonEndDate = turnoverListFilter.DiapazonEndDate.Value;
                    dbpcc.ShowDiapazon = true;

                    OA_BusinessObject.Turnover turn = new OA_BusinessObject.Turnover();
                    // Besides paging, Filter and Sort are forwarded, and an empty string fills the
                    // argument between Sort and PageNumber.
                    DataTable dt = turn.GetDataTable(db, dbpcc, turnoverListFilter.TopRecordsCount, turnoverListFilter.Filter, turnoverListFilter.Sort, "", turnoverListFilter.PageNumber);
                    // Success is judged by db having no recorded errors; otherwise turn is
                    // disposed and the tail returns the errors.
                    if (db.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        Result = lr.GetListResult(turn.RowCount, turn.PageCount, turnoverListFilter.TopRecordsCount, turnoverListFilter.PageNumber, dt);
                        lr.Dispose();
                        lr = null;
                        if (dt != null)
                        {
                            dt = null;
                        }
                        turn.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        dbpcc.Dispose();
                        return Ok(Result);
                    }
                    else
                    {
                        turn.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on db so the tail reports it alongside any
                // earlier errors.
                t.AddError(db, -1, ex.Message, "", "", "TurnoverController", "PostTurnoverFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            ErrorsList = t.CombineErrors(db, anotherParameters);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorsList);
        }
    }
}
