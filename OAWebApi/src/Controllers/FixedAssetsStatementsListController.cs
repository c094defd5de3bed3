/*
 * Serves a POST endpoint that returns a statement for one fixed asset over a date range. The token
 * is passed first to LogOn.Connect, which prepares the DataBase object. The request is then
 * checked in order: start date, end date, ItemID supplied, ItemID greater than zero. Each failure
 * returns a 400 immediately. Accepted values are copied onto a DPCC object, which
 * FixedAssetsStatement.GetDataTable uses with db and ItemID. ListResult wraps the unpaged rows.
 * Errors from logon, the query or an exception are collected on db and returned as a 400 list
 * through one shared exit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.XPath;
using System.Xml;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OAWebAPI.Models;


namespace OAWebAPI.Controllers
{
        /// <summary>
        /// The route resolves to api/FixedAssetsStatementsList, grouped under "Fixed assets" in
        /// generated API documentation.
        /// </summary>
        [Route("api/[controller]")]
        [ApiController]
        [ApiExplorerSettings(GroupName = "Fixed assets")]
        public class FixedAssetsStatementsListController : ControllerBase
        {
                /// <summary>
                /// Logger supplied by dependency injection through the constructor.
                /// </summary>
                private readonly ILogger<FixedAssetsStatementsListController> _logger;

                public FixedAssetsStatementsListController(ILogger<FixedAssetsStatementsListController> logger)
                {
                        _logger = logger;
                }
                        
                /// <summary>
                /// [ApiController] binds the filter argument from the request body.
                /// </summary>
                [HttpPost]
                public async Task<ActionResult<string>> PostFixedAssetsStatementsListFilter(OAWebAPI.Models.FixedAssetsStatementsListFilter fixedAssetsStatementsListFilter)
                {
                        DataBase db;
                        DPCC dpcc;
                        string Result = "";
                        string AddInfo = "";
                        string jsonString = "";
                        string Xml = "";
                        DateTime Birthdate = DateTime.MinValue;
                        List<Error> ers = new List<Error>();

                        db = new DataBase();
                        // dpcc exists before logon so the validation exits below can dispose it.
                        dpcc = new DPCC();
                        Tools Tool = new Tools();
                        LogOn Log = new LogOn();
                        // Stays 0 until the request's ItemID has been confirmed present.
                        int ItemID = 0;

                        try
                        {
                                // A failed Connect skips all input checks, so logon problems are
                                // reported ahead of any missing or invalid field.
                                if (Log.Connect(fixedAssetsStatementsListFilter.Token, ref db, ref jsonString))
                                {
                                        // Every validation branch handles its own reply: it adds
                                        // its message to db, builds the error list, releases db
                                        // and dpcc, and returns, so a request lacking both dates
                                        // mentions only DiapazonStartDate.
                                        if (!fixedAssetsStatementsListFilter.DiapazonStartDate.HasValue)
                                        {
                                                Tool.AddError(db, -1, "DiapazonStartDate value not specified !", "", "", "FixedAssetsStatementsListController", "PostFixedAssetsStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                                ers = Tool.CombineErrors(db, jsonString);
                                                db.CloseDatabase();
                                                db.Dispose();
                                                dpcc.Dispose();
                                                Tool = null;
                                                return BadRequest(ers);
                                        }

                                        if (!fixedAssetsStatementsListFilter.DiapazonEndDate.HasValue)
                                        {
                                                Tool.AddError(db, -1, "DiapazonEndDate value not specified !", "", "", "FixedAssetsStatementsListController", "PostFixedAssetsStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                                ers = Tool.CombineErrors(db, jsonString);
                                                db.CloseDatabase();
                                                db.Dispose();
                                                dpcc.Dispose();
                                                Tool = null;
                                                return BadRequest(ers);
                                        }

                                        // Presence and range are checked separately: a null ItemID
                                        // fails here, while 0 or a negative number fails the check
                                        // below.
                                        if (!fixedAssetsStatementsListFilter.ItemID.HasValue)
                                        {
                                                Tool.AddError(db, -1, "ItemID value not specified !", "", "", "FixedAssetsStatementsListController", "PostFixedAssetsStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                                ers = Tool.CombineErrors(db, jsonString);
                                                db.CloseDatabase();
                                                db.Dispose();
                                                dpcc.Dispose();
                                                Tool = null;
                                                return BadRequest(ers);
                                        }
                                        else
                                        {
                                                ItemID = fixedAssetsStatementsListFilter.ItemID.Value;

                                                // For example, ItemID = -1 returns "must be greater
                                                // than 0", while ItemID = 7 goes on to build the
                                                // filter.
                                                if (ItemID <= 0)
                                                {
                                                        Tool.AddError(db, -1, "ItemID value must be greater than 0 !", "", "", "FixedAssetsStatementsListController", "PostFixedAssetsStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                                        ers = Tool.CombineErrors(db, jsonString);
                                                        db.CloseDatabase();
                                                        db.Dispose();
                                                        dpcc.Dispose();
                                                        Tool = null;
                                                        return BadRequest(ers);
                                                }
                                        }

                                        // Optional ID lists and flags are copied only when the
                                        // request supplies them; otherwise dpcc keeps the value
                                        // set when it was constructed.
                                        if (fixedAssetsStatementsListFilter.CurrenciesIDs != null)
                                                dpcc.CurrenciesIDs = fixedAssetsStatementsListFilter.CurrenciesIDs;

                                        if (fixedAssetsStatementsListFilter.CostCentreIDs != null)
                                                dpcc.CostCentreIDs = fixedAssetsStatementsListFilter.CostCentreIDs;

                                        if (fixedAssetsStatementsListFilter.CostUnitIDs != null)
                                                dpcc.CostUnitIDs = fixedAssetsStatementsListFilter.CostUnitIDs;

                                        if (fixedAssetsStatementsListFilter.ShowZeroResults.HasValue)
                                                dpcc.ShowZeroResults = fixedAssetsStatementsListFilter.ShowZeroResults.Value;

                                        if (fixedAssetsStatementsListFilter.ShowStockValues.HasValue)
                                                dpcc.ShowStockValues = fixedAssetsStatementsListFilter.ShowStockValues.Value;

                                        if (fixedAssetsStatementsListFilter.IncludeInternalTurns.HasValue)
                                                dpcc.IncludeInternalTurns = fixedAssetsStatementsListFilter.IncludeInternalTurns.Value;

                                        // Both dates are known to be non-null here because the
                                        // earlier checks returned otherwise.
                                        dpcc.DiapazonStartDate = fixedAssetsStatementsListFilter.DiapazonStartDate.Value;
                                        dpcc.DiapazonEndDate = fixedAssetsStatementsListFilter.DiapazonEndDate.Value;
                                        // ShowDiapazon is set to true for every request, whatever
                                        // the optional fields contain.
                                        dpcc.ShowDiapazon = true;

                                        OA_BusinessObject.FixedAssetsStatement oAccBussns = new OA_BusinessObject.FixedAssetsStatement();
                                        // ItemID selects the asset, while dpcc supplies the date
                                        // range, ID lists and flags.
                                        DataTable dt = oAccBussns.GetDataTable(db, dpcc, ItemID);

                                        if (db.ErrorsCount() == 0)
                                        {
                                                ListResult lr = new ListResult();

                                                // No paging is applied: only the row count is real,
                                                // and the page figures are 0, so 4 rows produce
                                                // GetListResult(4, 0, 0, 0, dt).
                                                AddInfo = lr.GetListResult(dt.Rows.Count, 0, 0, 0, dt);

                                                lr.Dispose();
                                                lr = null;
                                                if (dt != null)
                                                        dt = null;
                                                // On success, the business object is disposed, then
                                                // db is closed and disposed, then dpcc is disposed.
                                                oAccBussns.Dispose();
                                                db.CloseDatabase();
                                                db.Dispose();
                                                dpcc.Dispose();
                                                return Ok(AddInfo);
                                        }
                                        oAccBussns.Dispose();
                                }

                        }
                        catch (Exception ex)
                        {
                                // Any exception becomes an error with code -1 on db, tagged with
                                // this controller and method, and is reported by the exit below.
                                Tool.AddError(db, -1, ex.Message, "", "", "FixedAssetsStatementsListController", "PostFixedAssetsStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        }
                        // Shared exit for a failed Connect, query errors recorded on db, or a
                        // caught exception; the returned list merges db's errors with jsonString.
                        ers = Tool.CombineErrors(db, jsonString);
                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(ers);
                }

        }
}
