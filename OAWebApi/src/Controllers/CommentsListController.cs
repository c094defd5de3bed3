/*
 * Returns one page of comments records as a JSON string for a POST to api/CommentsList. The
 * ListProps body supplies the token and the query shape: record limit, filter, sort and page
 * number. The rows are fetched as a DataTable through Comments.GetDataTable and turned into JSON
 * by ListResult. The database's error count decides between 200 and the usual 400 with an Error
 * list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using System.Net.Http;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OA_BusinessObject;

namespace OAWebAPI.Controllers
{
    //---------------------------------------
    //  Controls the list of the table COMMENTS
    //---------------------------------------
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CommentsListController : ControllerBase
    {
        private readonly ILogger<CommentsListController> _logger;

        public CommentsListController(ILogger<CommentsListController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// POST carries the paging and filter settings in the body rather than the query string;
        /// the reply is the serialized list text.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {

            //--------------- Setup the standard variables ----------------

            DataBase DB;
            string str = "";
            string CNStr = "";
            string UserMessage = "";
            string JsonString = "";
            DateTime DT = DateTime.MinValue;
            List<Error> ERR = new List<Error>();

            DB = new DataBase();
            Tools tls = new Tools();
            LogOn LO = new LogOn();

            //-------------------------------------------------------------

            try
            {
                if (LO.Connect(LP.Token, ref DB, ref UserMessage))
                {

                    Comments comments = new Comments();
                    // GetDataTable must run before GetListResult, because RowCount and PageCount
                    // are read from the same comments object afterwards.
                    System.Data.DataTable dt = comments.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Success is judged by DB.ErrorsCount being zero rather than by the returned
                    // table, so any error recorded during the query sends the request to the 400
                    // tail.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult L = new ListResult();
                        // The JSON combines the total row and page counts with the requested
                        // record limit and page number, so a client asking for page 2 with 20
                        // records gets back those same two values.
                        JsonString = L.GetListResult(comments.RowCount, comments.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        L.Dispose();
                        L = null;
                        if (dt != null)
                        {
                            dt = null;
                        }
                        comments.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(JsonString);
                    }



                    // Reached only when the query recorded errors; the object is released before
                    // falling through to CombineErrors.
                    comments.Dispose();
                }
            }
            catch (Exception ex)
            {
                tls.AddError(DB, -1, ex.Message, "", "", "CommentsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);
        }
    }
}
