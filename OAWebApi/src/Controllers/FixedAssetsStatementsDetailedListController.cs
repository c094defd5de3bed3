/*
 * Serves a POST endpoint that returns a detailed statement for one fixed asset over a date range.
 * After LogOn.Connect prepares the DataBase object from the token, the request is checked in a
 * fixed order: start date, end date, ItemID present, ItemID above zero. The first failing check
 * returns a 400 at once. Valid input is copied onto a DPCC object, which
 * FixedAssetsStatementDetailed.GetDataTable reads together with db and ItemID. The rows come back
 * unpaged and are wrapped by ListResult. Logon, query and exception errors are gathered on db and
 * returned as a 400 list by one shared exit.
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
        /// The route resolves to api/FixedAssetsStatementsDetailedList, grouped under "Fixed
        /// assets" in generated API documentation.
        /// </summary>
        [Route("api/[controller]")]
        [ApiController]
        [ApiExplorerSettings(GroupName = "Fixed assets")]
        public class FixedAssetsStatementsDetailedListController : ControllerBase
        {
                /// <summary>
                /// Logger provided through constructor injection.
                /// </summary>
                private readonly ILogger<FixedAssetsStatementsDetailedListController> _logger;

                public FixedAssetsStatementsDetailedListController(ILogger<FixedAssetsStatementsDetailedListController> logger)
                {
                        _logger = logger;
                }
                        
                /// <summary>
                /// [ApiController] binds the FixedAssetsStatementsListFilter argument from the
                /// request body.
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
                        // dpcc is created before logon so that every early validation exit can
                        // dispose it.
                        dpcc = new DPCC();
                        Tools Tool = new Tools();
                        LogOn Log = new LogOn();
                        // ItemID starts at 0 and is overwritten from the request only once
                        // HasValue has been confirmed.
                        int ItemID = 0;

                        try
                        {
                                // Input checks run only after a successful Connect, so a request
                                // with a bad token and missing dates is reported for its logon,
                                // not for the dates.
                                if (Log.Connect(fixedAssetsStatementsListFilter.Token, ref db, ref jsonString))
                                {
                                        // Each check records its message on db, combines errors,
                                        // closes and disposes db, disposes dpcc and returns, so
                                        // only the first failing check adds a message; a request
                                        // missing both dates reports only DiapazonStartDate.
                                        if (!fixedAssetsStatementsListFilter.DiapazonStartDate.HasValue)
                                        {
                                                Tool.AddError(db, -1, "DiapazonStartDate value not specified !", "", "", "FixedAssetsStatementsDetailedListController", "PostFixedAssetsStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                                ers = Tool.CombineErrors(db, jsonString);
                                                db.CloseDatabase();
                                                db.Dispose();
                                                dpcc.Dispose();
                                                Tool = null;
                                                return BadRequest(ers);
                                        }

                                        if (!fixedAssetsStatementsListFilter.DiapazonEndDate.HasValue)
                                        {
                                                Tool.AddError(db, -1, "DiapazonEndDate value not specified !", "", "", "FixedAssetsStatementsDetailedListController", "PostFixedAssetsStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                                ers = Tool.CombineErrors(db, jsonString);
                                                db.CloseDatabase();
                                                db.Dispose();
                                                dpcc.Dispose();
                                                Tool = null;
                                                return BadRequest(ers);
                                        }

                                        // A present ItemID of 0 or below passes this check and is
                                        // rejected by the next one.
                                        if (!fixedAssetsStatementsListFilter.ItemID.HasValue)
                                        {
                                                Tool.AddError(db, -1, "ItemID value not specified !", "", "", "FixedAssetsStatementsDetailedListController", "PostFixedAssetsStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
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

                                                // For example, ItemID = 0 or -3 returns "must be
                                                // greater than 0", while ItemID = 5 continues to the
                                                // filter setup.
                                                if (ItemID <= 0)
                                                {
                                                        Tool.AddError(db, -1, "ItemID value must be greater than 0 !", "", "", "FixedAssetsStatementsDetailedListController", "PostFixedAssetsStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                                        ers = Tool.CombineErrors(db, jsonString);
                                                        db.CloseDatabase();
                                                        db.Dispose();
                                                        dpcc.Dispose();
                                                        Tool = null;
                                                        return BadRequest(ers);
                                                }
                                        }

                                        // The three ID lists and three flags are optional: each is
                                        // copied only when supplied, so an omitted one leaves dpcc
                                        // with the value it had after construction.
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

                                        // Reading .Value cannot throw here because the checks
                                        // above already returned when either date was null.
                                        dpcc.DiapazonStartDate = fixedAssetsStatementsListFilter.DiapazonStartDate.Value;
                                        dpcc.DiapazonEndDate = fixedAssetsStatementsListFilter.DiapazonEndDate.Value;
                                        // ShowDiapazon is set to true on every request, unlike the
                                        // optional flags above.
                                        dpcc.ShowDiapazon = true;

                                        OA_BusinessObject.FixedAssetsStatementDetailed oAccBussns = new OA_BusinessObject.FixedAssetsStatementDetailed();
                                        // The asset is passed separately as ItemID; dpcc carries
                                        // the dates, ID lists and flags.
                                        DataTable dt = oAccBussns.GetDataTable(db, dpcc, ItemID);

                                        if (db.ErrorsCount() == 0)
                                        {
                                                ListResult lr = new ListResult();

                                                // The statement is not paged: the total is
                                                // dt.Rows.Count, and page count, page size and page
                                                // number are passed as 0, so 12 returned rows give
                                                // GetListResult(12, 0, 0, 0, dt).
                                                AddInfo = lr.GetListResult(dt.Rows.Count, 0, 0, 0, dt);

                                                lr.Dispose();
                                                lr = null;
                                                if (dt != null)
                                                        dt = null;
                                                // On success, the business object is disposed first,
                                                // then db is closed and disposed, and dpcc last.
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
                                // An exception is recorded on db with code -1 and this controller
                                // and method name, then reported through the shared exit below.
                                Tool.AddError(db, -1, ex.Message, "", "", "FixedAssetsStatementsDetailedListController", "PostFixedAssetsStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        }
                        // Reached when Connect fails, when GetDataTable leaves errors on db, or
                        // after an exception; the body merges db's errors with jsonString from
                        // Connect.
                        ers = Tool.CombineErrors(db, jsonString);
                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(ers);
                }

        }
}
