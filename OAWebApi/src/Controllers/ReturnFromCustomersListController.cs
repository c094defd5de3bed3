using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using DateTime = System.DateTime;
using System;
using System.Data;
using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;


namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Handles POST to api/ReturnFromCustomersList and answers with either a JSON list string (200)
    /// or the collected error list (400).
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class ReturnFromCustomersListController : ControllerBase
    {

        private readonly ILogger<ReturnFromCustomersListController> _logger;

        public ReturnFromCustomersListController(ILogger<ReturnFromCustomersListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            DataBase FDB;
            string FRetS = "";
            string S9 = "";
            string Token = "";

            string JSonResult = "";

            DateTime SqlMinDate = DateTime.MinValue;
            List<Error> ErrList = new List<Error>();

            // The database object is created before the try block so that the catch block and the
            // shared error path below can still record errors into it and close it.
            FDB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                // Connect checks the request token and fills FDB and Token through ref; when it
                // returns false, no query runs and control falls through to the error path.
                if (LO.Connect(LP.Token, ref FDB, ref Token))
                {
                    OA_BusinessObject.ReturnFromCustomer PO = new();

                    DataTable SearchResult = PO.GetDataTable(FDB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Error list is empty
                    if (FDB.ErrorsCount() == 0)
                    {
                        {
                            // Any error that FDB recorded during the query skips this block and
                            // ends in a bad request.
                            ListResult Result = new ListResult();
                            JSonResult = Result.GetListResult(PO.RowCount, PO.PageCount, LP.TopRecordsCount, LP.PageNumber, SearchResult);
                            Result.Dispose();
                            Result = null;

                            if (SearchResult != null)
                            {
                                SearchResult = null;
                            }


                            PO.Dispose();
                            // The success path closes the database itself because its return skips
                            // the cleanup at the end of the method.
                            FDB.CloseDatabase();
                            FDB.Dispose();
                            return Ok(JSonResult);
                        }

                    }
                    PO.Dispose();
                }
            }
            catch (Exception exp)
            {
                // The exception message is stored among FDB's errors, so CombineErrors includes it
                // in the response.
                T.AddError(FDB, -1, exp.Message, "", "", "ReturnFromCustomersListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // The errors recorded on FDB during connect, query or the exception are merged with
            // the token into the 400 response body.
            ErrList = T.CombineErrors(FDB, Token);

            FDB.CloseDatabase();
            FDB.Dispose();

            return BadRequest(ErrList);

        }
    }
}
