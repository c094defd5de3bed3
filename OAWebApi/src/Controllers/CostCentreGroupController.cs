/*
 * Adds, changes and deletes cost centre group records through api/CostCentreGroup, listed with the
 * additional tables in the API explorer. The request model is named CG and the business object cg,
 * and they differ only in case. Each action authenticates the request token with LogOn.Connect
 * onto a new DataBase, applies non-null Name and Comment values to the object, and reports the
 * saved or deleted key. Failures of any kind share one exit that combines the errors, closes the
 * database and returns 400.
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
    //  Controls the adding, updating and deleting of the table COSTCENTREGROUP
    //---------------------------------------
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class CostCentreGroupController : ControllerBase
    {
        private readonly ILogger<CostCentreGroupController> _logger;

        public CostCentreGroupController(ILogger<CostCentreGroupController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a group; Name and Comment are the only fields taken from the request, and either
        /// may be omitted.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostCostCentreGroup(CostCentreGroupAdd CG)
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
                // The token from the body opens the database; a false result bypasses all work and
                // leaves UserMessage for the error list.
                if (LO.Connect(CG.Token, ref DB, ref UserMessage))
                {
                    CostCentreGroup cg = new CostCentreGroup();
                    // AddNew sets up the pending record that the following assignments and Update
                    // act on, so it has to come first.
                    cg.AddNew(DB);
                    if (CG.Name != null)
                    {
                        cg.Name = CG.Name;
                    }
                    if (CG.Comment != null)
                    {
                        cg.Comment = CG.Comment;
                    }

                    // Update's boolean decides between the 200 and the 400 path.
                    bool Ret = cg.Update();

                    //-------------- Check if saving worked -----------------
                    if (Ret)
                    {
                        // The ReturnID is filled before cg is disposed, so the key survives the
                        // release of the object.
                        ReturnID RI = new ReturnID();
                        RI.ID = cg.ID;
                        RI.IDFieldName = cg.IDFieldName;

                        cg.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(RI);
                    }
                    cg.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any exception is written through AddError against DB, with the method name as
                // its source, ready for CombineErrors.
                tls.AddError(DB, -1, ex.Message, "", "", "CostCentreGroupsController", "PostCostCentreGroup", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Common POST failure tail: errors are gathered before CloseDatabase, because
            // CombineErrors still needs the open DataBase object.
            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);

        }



        /// <summary>
        /// Updates a group located by OA_CostCentreGroupID; fields left null in the body keep their
        /// stored values.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutCostCentreGroup(CostCentreGroupUpdate CG)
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
                if (LO.Connect(CG.Token, ref DB, ref UserMessage))
                {

                    //------------- Get a reference to the current item -------------
                    CostCentreGroup cg = new CostCentreGroup();
                    // GetByID checks that the group exists before anything is changed.
                    bool Exists = cg.GetByID(CG.OA_CostCentreGroupID, DB);

                    //------------- Check if it exists --------------
                    if (!Exists)
                    {
                        // A group that was not found returns the combined errors at once, with the
                        // same cleanup as the shared path.
                        ERR = tls.CombineErrors(DB, UserMessage);
                        cg.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return BadRequest(ERR);
                    }

                    // Name and Comment each overwrite the loaded value only when they were sent.
                    if (CG.Name != null)
                    {
                        cg.Name = CG.Name;
                    }
                    if (CG.Comment != null)
                    {
                        cg.Comment = CG.Comment;
                    }

                    // Persists the changes; false falls through to the common failure tail.
                    bool Ret = cg.Update();

                    //-------------- Check if saving worked -----------------
                    if (Ret)
                    {
                        ReturnID RI = new ReturnID();
                        RI.ID = cg.ID;
                        RI.IDFieldName = cg.IDFieldName;
                        cg.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(RI);
                    }
                    cg.Dispose();
                }
            }
            catch (Exception ex)
            {
                tls.AddError(DB, -1, ex.Message, "", "", "CostCentreGroupsController", "PutCostCentreGroup", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);
        }

        /// <summary>
        /// Removes a group by OA_CostCentreGroupID with a single Delete call, with no lookup
        /// beforehand.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteCostCentreGroup(CostCentreGroupDelete CG)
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
                if (LO.Connect(CG.Token, ref DB, ref UserMessage))
                {

                    //------------- Delete the current item -------------
                    CostCentreGroup cg = new CostCentreGroup();
                    // A false result from Delete, such as for an ID that matches nothing, leads to
                    // the 400 tail.
                    bool Ret = cg.Delete(CG.OA_CostCentreGroupID, DB);

                    //------------- Check if deleting worked --------------
                    if (Ret)
                    {
                        // ID and IDFieldName are read from cg after Delete has run and before
                        // Dispose.
                        ReturnID RI = new ReturnID();
                        RI.ID = cg.ID;
                        RI.IDFieldName = cg.IDFieldName;

                        cg.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(RI);
                    }
                    cg.Dispose();
                }
            }
            catch (Exception ex)
            {
                tls.AddError(DB, -1, ex.Message, "", "", "CostCentreGroupsController", "DeleteCostCentreGroup", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Last exit for DELETE: a refused token, a failed delete or an exception all produce
            // the combined Error list with status 400.
            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);
        }
    }
}
