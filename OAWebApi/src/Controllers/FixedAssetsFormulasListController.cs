/*
 * Serves a POST endpoint that returns a page of fixed-asset formula records as a string. The
 * request token goes first to LogOn.Connect, which sets up the DataBase object passed by
 * reference. FixedAssetsFormula.GetDataTable then reads rows using the request's top-record count,
 * filter, sort and page number, and ListResult combines those rows with the row and page counts
 * into the reply. Errors from logon, from the query and from any thrown exception are all gathered
 * on the same DataBase object. One shared exit sends them back as a 400 response.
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
        /// The route token resolves to api/FixedAssetsFormulasList, and the group name lists this
        /// endpoint under "Additional tables" in generated API documentation.
        /// </summary>
        [Route("api/[controller]")]
        [ApiController]
        [ApiExplorerSettings(GroupName = "Additional tables")]
        public class FixedAssetsFormulasListController : ControllerBase
        {
                /// <summary>
                /// Logger supplied by dependency injection through the constructor below.
                /// </summary>
                private readonly ILogger<FixedAssetsFormulasListController> _logger;

                public FixedAssetsFormulasListController(ILogger<FixedAssetsFormulasListController> logger)
                {
                        _logger = logger;
                }

                /// <summary>
                /// Because of [ApiController], the complex ListProps argument is bound from the
                /// request body.
                /// </summary>
                [HttpPost]
                public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP)
                {
                        DataBase db;
                        string Result = "";
                        string AddInfo = "";
                        string jsonString = "";
                        string Xml = "";
                        DateTime Birthdate = DateTime.MinValue;
                        List<Error> ers = new List<Error>();

                        db = new DataBase();
                        Tools Tool = new Tools();
                        LogOn Log = new LogOn();

                        try
                        {
                                // If Connect returns false, control drops to the shared exit
                                // below, so a failed logon is reported through whatever it left on
                                // db and in jsonString.
                                if (Log.Connect(LP.Token, ref db, ref jsonString))
                                {

                                        OA_BusinessObject.FixedAssetsFormula oAccBussns = new OA_BusinessObject.FixedAssetsFormula();
                                        DataTable dt = oAccBussns.GetDataTable(db, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                                        // The query reports problems by recording them on db, so
                                        // this count, not an exception, decides between success
                                        // and the 400 path.
                                        if (db.ErrorsCount() == 0)
                                        {
                                                ListResult lr = new ListResult();

                                                // RowCount and PageCount are read only after
                                                // GetDataTable because they describe the query just
                                                // run.
                                                AddInfo = lr.GetListResult(oAccBussns.RowCount, oAccBussns.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);

                                                lr.Dispose();
                                                lr = null;
                                                if (dt != null)
                                                        dt = null;
                                                oAccBussns.Dispose();
                                                // The database is closed before it is disposed, on
                                                // both the success and the failure path.
                                                db.CloseDatabase();
                                                db.Dispose();
                                                return Ok(AddInfo);
                                        }
                                        oAccBussns.Dispose();
                                }

                        }
                        catch (Exception ex)
                        {
                                // An exception becomes one more error on db with code -1 and this
                                // controller and method name, so it leaves through the same 400
                                // path as query errors.
                                Tool.AddError(db, -1, ex.Message, "", "", "FixedAssetsFormulasListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        }
                        // CombineErrors merges the errors stored on db with jsonString from
                        // Connect into the list sent as the 400 body.
                        ers = Tool.CombineErrors(db, jsonString);
                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(ers);
                }

        }
}
