/*
 * Creates, updates and deletes profit-and-loss categories through POST, PUT and DELETE on one
 * route, and every handler runs the same sequence. The request model carries a Token that
 * LogOn.Connect checks; Connect also supplies the DataBase and a log key. The handler then drives
 * an OA_BusinessObject.ProfitAndLossCategory through AddNew, GetByID or Delete, copies across only
 * the fields the request supplied, and saves with Update. Success returns 200 with a ReturnID
 * holding the record's ID and ID field name. Any failure, including a refused token or a caught
 * exception, returns 400 with the errors Tools.CombineErrors gathers, and the database is closed
 * and disposed before every return.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Routed at api/ProfitAndLossCategory through the [controller] token; because of
    /// [ApiController], each handler's complex model parameter is bound from the request body, on
    /// DELETE as well.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class ProfitAndLossCategoryController:ControllerBase
    {
        private readonly ILogger<ProfitAndLossCategoryController> _logger;

        public ProfitAndLossCategoryController(ILogger<ProfitAndLossCategoryController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a category. Connect receives cDatabase by ref, so every later call uses whatever
        /// instance Connect leaves in that variable.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostProfitAndLossCategory(OAWebAPI.Models.ProfitAndLossCategory profitAndLossCategory)
        {
            DataBase cDatabase = null;
            string sComputerName = "";
            string sUserName = "";
            // Connect sets sLogKey, and it is passed with the database to CombineErrors to build
            // the error list; if Connect never sets it, the empty string is what gets passed.
            string sLogKey = "";

            int iProfitAndLossCategoriesID = 0;
            DateTime dLogEntryDateTime = DateTime.MinValue;

            var oErrors = new List<OAWebAPI.Models.Error>(); 

            cDatabase = new DataBase();

            OAWebAPI.Controllers.Tools cTools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn cLogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                // A false result skips all work and falls through to the shared error path below,
                // so a refused token gives a 400 response.
                if (cLogOn.Connect(profitAndLossCategory.Token, ref cDatabase, ref sLogKey))
                {
                    
                    var oProfitAndLossCategory = new OA_BusinessObject.ProfitAndLossCategory();
                    // AddNew takes the parent: by ID when the request gives one, else by name
                    // (none: a root category). The new category's name is applied below.
                    if (profitAndLossCategory.ProfitAndLossCategoryParentID != null) oProfitAndLossCategory.AddNew((int)profitAndLossCategory.ProfitAndLossCategoryParentID, cDatabase);
                    else oProfitAndLossCategory.AddNew(profitAndLossCategory.ParentProfitAndLossCategory ?? "", cDatabase);

                    // Each property is copied only when the request sets it, so a null in the body
                    // leaves the value AddNew prepared instead of clearing it.
                    if (profitAndLossCategory.Account != null) {oProfitAndLossCategory.Account = profitAndLossCategory.Account;}

                    if (profitAndLossCategory.OA_AccountsID != null) { oProfitAndLossCategory.OA_AccountsID = (int)profitAndLossCategory.OA_AccountsID; }

                    // The parent name and parent ID are written again even though AddNew already
                    // received one of them, so the stored fields match whichever of the two the
                    // request sent.
                    if (profitAndLossCategory.ParentProfitAndLossCategory != null) { oProfitAndLossCategory.ParentProfitAndLossCategory = (string)profitAndLossCategory.ParentProfitAndLossCategory; }

                    if (profitAndLossCategory.ProfitAndLossCategoryName != null) { oProfitAndLossCategory.ProfitAndLossCategoryName = (string)profitAndLossCategory.ProfitAndLossCategoryName; }

                    if (profitAndLossCategory.ProfitAndLossCategoryParentID != null) { oProfitAndLossCategory.ProfitAndLossCategoryParentID = (int)profitAndLossCategory.ProfitAndLossCategoryParentID; }

                    // Update's bool result alone decides the outcome: true returns the ID, false
                    // leads to the 400 response built after the try.
                    bool bPutOk = oProfitAndLossCategory.Update();

                    if(bPutOk)
                    {
                        // The object's ID and IDFieldName are read into the response before it is
                        // disposed.
                        var oReturnID = new OAWebAPI.Models.ReturnID();
                        oReturnID.ID = oProfitAndLossCategory.ID;
                        oReturnID.IDFieldName = oProfitAndLossCategory.IDFieldName;

                        oProfitAndLossCategory.Dispose();
                        
                        cDatabase.CloseDatabase();
                        cDatabase.Dispose();

                        return Ok(oReturnID);                        

                    }

                    // Reached only when Update returned false; the object is released and control
                    // joins the error path after the try.
                    oProfitAndLossCategory.Dispose();
                
                }

            }
            catch (Exception ex)
            {
                // The exception's message is recorded through the same database with code -1, so
                // the CombineErrors call below puts it into the 400 response.
                cTools.AddError(cDatabase, -1, ex.Message, "", "", "ProfitAndLossCategoriesController", "PostProfitAndLossCategory", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Shared end for a refused token, a false Update or a caught exception; CombineErrors
            // is given the database, so it comes before CloseDatabase.
            oErrors = cTools.CombineErrors(cDatabase, sLogKey);

            cDatabase.CloseDatabase();
            cDatabase.Dispose();

            return BadRequest(oErrors);
        }

        /// <summary>
        /// Updates the category identified by OA_ProfitAndLossCategoriesID, with the same token
        /// check, copy rules and responses as the POST handler.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutProfitAndLossCategory(OAWebAPI.Models.ProfitAndLossCategory profitAndLossCategory)
        {
            DataBase cDatabase = null;
            string sComputerName = "";
            string sUserName = "";
            string sLogKey = "";

            DateTime dLogEntryDateTime = DateTime.MinValue;

            var oErrors = new List<OAWebAPI.Models.Error>();

            cDatabase = new DataBase();

            OAWebAPI.Controllers.Tools cTools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn cLogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (cLogOn.Connect(profitAndLossCategory.Token, ref cDatabase, ref sLogKey))
                {
                    bool bGetByID;
                    var oProfitAndLossCategory = new OA_BusinessObject.ProfitAndLossCategory();

                    // The current record is loaded first, so properties the request leaves null
                    // keep their loaded values when Update writes the object back.
                    bGetByID = oProfitAndLossCategory.GetByID(profitAndLossCategory.OA_ProfitAndLossCategoriesID, cDatabase, false);

                    // If the record cannot be loaded, the handler returns 400 at once with the
                    // combined errors and never calls Update.
                    if (!bGetByID)
                    {
                        oErrors = cTools.CombineErrors(cDatabase, sLogKey);

                        oProfitAndLossCategory.Dispose();

                        cDatabase.CloseDatabase();
                        cDatabase.Dispose();

                        return BadRequest(oErrors);
                    }

                    if (profitAndLossCategory.Account != null) { oProfitAndLossCategory.Account = profitAndLossCategory.Account; }
                    if (profitAndLossCategory.OA_AccountsID != null) { oProfitAndLossCategory.OA_AccountsID = (int)profitAndLossCategory.OA_AccountsID; }
                    if (profitAndLossCategory.ParentProfitAndLossCategory != null) { oProfitAndLossCategory.ParentProfitAndLossCategory = (string)profitAndLossCategory.ParentProfitAndLossCategory; }
                    if (profitAndLossCategory.ProfitAndLossCategoryName != null) { oProfitAndLossCategory.ProfitAndLossCategoryName = (string)profitAndLossCategory.ProfitAndLossCategoryName; }
                    if (profitAndLossCategory.ProfitAndLossCategoryParentID != null) { oProfitAndLossCategory.ProfitAndLossCategoryParentID = (int)profitAndLossCategory.ProfitAndLossCategoryParentID; }

                    // Example: a body with only the ID, Token and ProfitAndLossCategoryName
                    // changes the name and saves, while Account, OA_AccountsID and both parent
                    // fields stay as loaded.
                    bool bPutOk = oProfitAndLossCategory.Update();

                    if (bPutOk)
                    {
                        var oReturnID = new OAWebAPI.Models.ReturnID();
                        oReturnID.ID = oProfitAndLossCategory.ID;
                        oReturnID.IDFieldName = oProfitAndLossCategory.IDFieldName;

                        oProfitAndLossCategory.Dispose();

                        cDatabase.CloseDatabase();
                        cDatabase.Dispose();

                        return Ok(oReturnID);


                    }

                    oProfitAndLossCategory.Dispose();

                }

            }
            catch (Exception ex)
            {
                cTools.AddError(cDatabase, -1, ex.Message, "", "", "ProfitAndLossCategoriesController", "PutprofitAndLossCategory", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Shared end for a refused token, a false Update or a caught exception; the errors are
            // combined while the database is still open.
            oErrors = cTools.CombineErrors(cDatabase, sLogKey);

            cDatabase.CloseDatabase();
            cDatabase.Dispose();

            return BadRequest(oErrors);
        }
        
        /// <summary>
        /// Deletes the category whose OA_ProfitAndLossCategoriesID the body gives; of the model,
        /// only that ID and the Token are read.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteProfitAndLossCategory(OAWebAPI.Models.ProfitAndLossCategory profitAndLossCategory)
        {
            DataBase cDatabase = null;
            string sComputerName = "";
            string sUserName = "";
            string sLogKey = "";

            DateTime dLogEntryDateTime = DateTime.MinValue;

            var oErrors = new List<OAWebAPI.Models.Error>();

            cDatabase = new DataBase();

            OAWebAPI.Controllers.Tools cTools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn cLogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (cLogOn.Connect(profitAndLossCategory.Token, ref cDatabase, ref sLogKey))
                {
                    bool bGetByID;
                    var oProfitAndLossCategory = new OA_BusinessObject.ProfitAndLossCategory();

                    // bGetByID holds the result of Delete here; no GetByID call comes before it.
                    bGetByID = oProfitAndLossCategory.Delete(profitAndLossCategory.OA_ProfitAndLossCategoriesID, cDatabase, false);

                    if (bGetByID)
                    {
                        var oReturnID = new OAWebAPI.Models.ReturnID();
                        // ID and IDFieldName are taken from the object after Delete has run on it,
                        // and returned as in the other handlers.
                        oReturnID.ID = oProfitAndLossCategory.ID;
                        oReturnID.IDFieldName = oProfitAndLossCategory.IDFieldName;

                        oProfitAndLossCategory.Dispose();

                        cDatabase.CloseDatabase();
                        cDatabase.Dispose();

                        return Ok(oReturnID);
                    }
                        // Reached when Delete returned false; the errors for the 400 response are
                        // gathered after the try.
                        oProfitAndLossCategory.Dispose();

                }
            }
            catch (Exception ex)
            {
                cTools.AddError(cDatabase, -1, ex.Message, "", "", "ProfitAndLossCategoriesController", "DeleteProfitAndLossCategory", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            oErrors = cTools.CombineErrors(cDatabase, sLogKey);

            cDatabase.CloseDatabase();
            cDatabase.Dispose();

            return BadRequest(oErrors);
        }

    }

}
