/*
 * Serves a POST endpoint that returns a page of fixed-asset records as a string. LogOn.Connect
 * first turns the request token into a prepared DataBase object. FixedAssets.GetDataTable then
 * reads rows using the request's top-record count, filter, sort and page number. ListResult wraps
 * those rows with the resulting row and page counts. Errors from logon, the query or a thrown
 * exception are collected on the DataBase object and returned together as a 400 response by one
 * shared exit.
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
        /// The route resolves to api/FixedAssetsList, and the endpoint is grouped under "Fixed
        /// assets" in generated API documentation.
        /// </summary>
        [Route("api/[controller]")]
        [ApiController]
        [ApiExplorerSettings(GroupName = "Fixed assets")]
        public class FixedAssetsListController : ControllerBase
        {
                /// <summary>
                /// Logger provided through constructor injection.
                /// </summary>
                private readonly ILogger<FixedAssetsListController> _logger;

                public FixedAssetsListController(ILogger<FixedAssetsListController> logger)
                {
                        _logger = logger;
                }
                        
                /// <summary>
                /// [ApiController] makes the ListProps parameter bind from the request body.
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
                                // A false result from Connect skips the query entirely and falls
                                // through to the shared error exit with whatever Connect put into
                                // db and jsonString.
                                if (Log.Connect(LP.Token, ref db, ref jsonString))
                                {

                                        OA_BusinessObject.FixedAssets oAccBussns = new OA_BusinessObject.FixedAssets();
                                        DataTable dt = oAccBussns.GetDataTable(db, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                                        // Query failures are recorded on db instead of thrown, so
                                        // a non-zero count sends the request to the 400 exit.
                                        if (db.ErrorsCount() == 0)
                                        {
                                                ListResult lr = new ListResult();

                                                // The paging figures combine the request's own page
                                                // size and page number with the RowCount and
                                                // PageCount the business object set during
                                                // GetDataTable.
                                                AddInfo = lr.GetListResult(oAccBussns.RowCount, oAccBussns.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);

                                                lr.Dispose();
                                                lr = null;
                                                if (dt != null)
                                                        dt = null;
                                                oAccBussns.Dispose();
                                                // Close precedes Dispose here and in the failure
                                                // exit.
                                                db.CloseDatabase();
                                                db.Dispose();
                                                return Ok(AddInfo);
                                        }
                                        oAccBussns.Dispose();
                                }

                        }
                        catch (Exception ex)
                        {
                                // Any exception is logged on db as an error with code -1, naming
                                // this controller and method, and then reported through the shared
                                // exit.
                                Tool.AddError(db, -1, ex.Message, "", "", "FixedAssetsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        }
                        // The 400 body is the list built from db's recorded errors together with
                        // jsonString returned by Connect.
                        ers = Tool.CombineErrors(db, jsonString);
                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(ers);
                }

        }
}
