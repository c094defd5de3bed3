/*
 * Handles adding, changing and removing records of the comments table through the HTTP verbs POST,
 * PUT and DELETE on api/Comment. Each action opens its own DataBase through LogOn.Connect using
 * the token carried in the request model, and then works on a Comments business object bound to
 * that database. A successful save or delete returns the record's ID and key field name. Any
 * failed step, including a refused connection, ends in a common tail that builds the Error list
 * with Tools.CombineErrors, closes and disposes the database, and answers 400.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;

namespace OAWebAPI.Controllers
{
    //---------------------------------------
    //  Controls the adding, updating and deleting of the table COMMENT
    //---------------------------------------
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CommentController : ControllerBase
    {
        private readonly ILogger<CommentController> _logger;

        public CommentController(ILogger<CommentController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Adds a comment; the request field CommentText is mapped onto the business object's
        /// Comment property, and it is skipped when it is null.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostComment(CommentAdd comment)
        {

            //--------------- Setup the standard variables ----------------

            DataBase DB;
            string str = "";
            string CNStr = "";
            string UserMessage = "";
            int LogOnID = 0;
            DateTime DT = DateTime.MinValue;
            List<Error> ERR = new List<Error>();

            DB = new DataBase();
            Tools tls = new Tools();
            LogOn LO = new LogOn();

            //-------------------------------------------------------------

            try
            {
                // Connect binds DB to the caller's token; if it returns false the try body is
                // skipped entirely and UserMessage carries the reason into the 400 response.
                if (LO.Connect(comment.Token, ref DB, ref UserMessage))
                {
                    Comments c = new Comments();
                    // AddNew prepares a new record on DB; it must precede the assignment below,
                    // otherwise Comment would be set on an object with no pending row to save.
                    c.AddNew(DB);
                    if (comment.CommentText != null)
                    {
                        c.Comment = comment.CommentText;
                    }

                    // The boolean from Update is the only success signal checked here.
                    bool Ret = c.Update();

                    //-------------- Check if saving worked -----------------
                    if (Ret)
                    {
                        // The key values are read while c is still alive; Dispose comes only after
                        // they are copied into the ReturnID.
                        ReturnID RI = new ReturnID();
                        RI.ID = c.ID;
                        RI.IDFieldName = c.IDFieldName;

                        c.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(RI);
                    }
                    // Disposing here covers the false-Update case, which then continues to the
                    // shared failure tail below.
                    c.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The caught message is stored through AddError with the controller and method
                // names as its source, so CombineErrors below can include it.
                tls.AddError(DB, -1, ex.Message, "", "", "CommentsController", "PostComment", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Shared exit for every unsuccessful POST: the errors are gathered first, then the
            // connection is released and the list is returned as a 400.
            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);

        }



        /// <summary>
        /// Updates an existing comment found by OA_CommentsID; a null CommentText leaves the stored
        /// text as it was, so such a request saves the record unchanged.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutComment(CommentUpdate comment)
        {

            //--------------- Setup the standard variables ----------------

            DataBase DB;
            string str = "";
            string CNStr = "";
            string UserMessage = "";
            DateTime DT = DateTime.MinValue;
            List<Error> ERR = new List<Error>();

            DB = new DataBase();
            Tools tls = new Tools();
            LogOn LO = new LogOn();

            //-------------------------------------------------------------

            try
            {
                if (LO.Connect(comment.Token, ref DB, ref UserMessage))
                {

                    //------------- Get a reference to the current item -------------
                    Comments c = new Comments();
                    // GetByID reports whether the ID exists on this connection; nothing is
                    // modified before this check.
                    bool Exists = c.GetByID(comment.OA_CommentsID, DB);

                    //------------- Check if it exists --------------
                    if (!Exists)
                    {
                        // A missing ID returns immediately with the combined errors, after
                        // disposing c and closing the database just as the later paths do.
                        ERR = tls.CombineErrors(DB, UserMessage);
                        c.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return BadRequest(ERR);
                    }

                    if (comment.CommentText != null)
                    {
                        c.Comment = comment.CommentText;
                    }

                    // Saves the loaded record with any new text; false falls through to the common
                    // 400 tail.
                    bool Ret = c.Update();

                    //-------------- Check if saving worked -----------------
                    if (Ret)
                    {
                        ReturnID RI = new ReturnID();
                        RI.ID = c.ID;
                        RI.IDFieldName = c.IDFieldName;
                        c.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(RI);
                    }
                    c.Dispose();
                }
            }
            catch (Exception ex)
            {
                tls.AddError(DB, -1, ex.Message, "", "", "CommentsController", "PutComment", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);
        }

        /// <summary>
        /// Deletes by OA_CommentsID without loading the record first; the outcome depends only on
        /// the boolean that Delete returns.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteComment(CommentDelete comment)
        {

            //--------------- Setup the standard variables ----------------

            DataBase DB;
            string str = "";
            string CNStr = "";
            string UserMessage = "";
            DateTime DT = DateTime.MinValue;
            List<Error> ERR = new List<Error>();

            DB = new DataBase();
            Tools tls = new Tools();
            LogOn LO = new LogOn();

            //-------------------------------------------------------------

            try
            {
                if (LO.Connect(comment.Token, ref DB, ref UserMessage))
                {

                    //------------- Delete the current item -------------
                    Comments c = new Comments();
                    bool ret = c.Delete(comment.OA_CommentsID, DB);

                    //------------- Check if deleting worked --------------
                    if (ret)
                    {
                        // ID and IDFieldName are taken from c after Delete has run, so the
                        // response carries whatever values Delete left there.
                        ReturnID RI = new ReturnID();
                        RI.ID = c.ID;
                        RI.IDFieldName = c.IDFieldName;
                        c.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(RI);
                    }

                    c.Dispose();

                }
            }
            catch (Exception ex)
            {
                tls.AddError(DB, -1, ex.Message, "", "", "CommentsController", "DeleteComment", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // End point for a refused connect, a false Delete or an exception; the database is
            // closed only after the errors have been collected from it.
            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);
        }
    }
}
