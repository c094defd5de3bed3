/*
 * Provides create, update and delete endpoints for manufacturer records, and all three follow the
 * same sequence. Each builds a DataBase, opens it through LogOn.Connect with the request's token,
 * and acts through a Manufacturers business object. On success it returns the record's ID and ID
 * field name. Any failure (a rejected token, a false result from the business object, or a caught
 * exception) ends at a shared exit. That exit uses Tools.CombineErrors to gather the errors
 * recorded against that DataBase and user, and returns them as a 400 response. The DataBase is
 * closed and disposed before every return.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class ManufacturerController : ControllerBase
    {
        private readonly ILogger<ManufacturerController> _logger;

        public ManufacturerController(ILogger<ManufacturerController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a manufacturer: AddNew is called with the connected DB before any field is set,
        /// and Update then writes the record and yields the ID that is returned.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostManufacturer(ManufacturerAdd manufacturer)
        {
            // DB is created before the try so that the catch block and the shared exit can record
            // and read errors on it.
            DataBase DB;
            string RetVal = string.Empty;
            string ErrorScreen = string.Empty;
            string User_GUID = string.Empty;
            int nRowsAffacted = 0;
            DateTime dtNull = DateTime.MinValue;
            System.Collections.Generic.List<OAWebAPI.Models.Error> Errors = new System.Collections.Generic.List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                // Connect fills DB and User_GUID by reference, and CombineErrors needs User_GUID
                // later; if Connect returns false, User_GUID stays empty and control goes to the
                // shared exit.
                if (LO.Connect(manufacturer.Token, ref DB, ref User_GUID))
                {
                    bool bRes;
                    Manufacturers M = new Manufacturers();
                    M.AddNew(DB);
                    // A null Name is skipped, so the record is saved with whatever value AddNew
                    // left in that field.
                    if (manufacturer.Name != null)
                    {
                        M.Name = manufacturer.Name;
                    }
                    // The boolean from Update decides the response; false falls through to the
                    // shared exit, which reports the errors collected on DB.
                    bRes = M.Update();
                    if (bRes)
                    {
                        OAWebAPI.Models.ReturnID Output = new OAWebAPI.Models.ReturnID(); ;
                        Output.ID = M.ID;
                        Output.IDFieldName = M.IDFieldName;
                        M.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Output);
                    }
                    M.Dispose();
                }
            }
            catch (Exception aErr)
            {
                // The exception message is added to DB's error list and not rethrown, so the
                // caller receives it in the same 400 body as other failures.
                T.AddError(DB, -1, aErr.Message, "", "", "ManufacturersController", "PostManufacturer", "JaldaDorWebService", "JaldaDor");
            }

            // Shared exit for a rejected token, a false Update or a caught exception.
            Errors = T.CombineErrors(DB, User_GUID);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest((Errors));
        }

        /// <summary>
        /// Updates an existing manufacturer: the record is loaded by OA_ManufacturersID first, so
        /// an unknown ID fails before anything is written.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutManufacturer(ManufacturerUpdate manufacturer)
        {
            DataBase DB;
            string RetVal = string.Empty;
            string ErrorScreen = string.Empty;
            string User_GUID = string.Empty;
            DateTime dtNull = DateTime.MinValue;
            System.Collections.Generic.List<OAWebAPI.Models.Error> Errors = new System.Collections.Generic.List<OAWebAPI.Models.Error>();

            DB = new DataBase();

            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                if (LO.Connect(manufacturer.Token, ref DB, ref User_GUID))
                {
                    bool bRes;
                    Manufacturers M = new Manufacturers();
                    // A failed lookup returns at once with the collected errors; it closes DB and
                    // disposes M itself and does not reach the shared exit.
                    if (!M.GetByID((int)manufacturer.OA_ManufacturersID, DB, false))
                    {
                        Errors = T.CombineErrors(DB, User_GUID);
                        M.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(Errors);
                    }
                    // A null Name leaves the loaded value in place, so a request without Name
                    // saves the record unchanged.
                    if (manufacturer.Name != null)
                    {
                        M.Name = manufacturer.Name;
                    }
                    // The boolean from Update decides the response; false falls through to the
                    // shared exit after M is disposed.
                    bRes = M.Update();
                    if (bRes)
                    {
                        OAWebAPI.Models.ReturnID Output = new OAWebAPI.Models.ReturnID(); ;
                        Output.ID = M.ID;
                        Output.IDFieldName = M.IDFieldName;
                        M.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Output);
                    }
                    M.Dispose();
                }
            }
            catch (Exception aErr)
            {
                // The exception is recorded on DB so that it is returned with the other collected
                // errors, not thrown to the framework.
                T.AddError(DB, -1, aErr.Message, "", "", "ManufacturersController", "PutManufacturer", "JaldaDorWebService", "JaldaDor");
            }
            // Shared exit for a rejected token, a false Update or a caught exception.
            Errors = T.CombineErrors(DB, User_GUID);

            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest((Errors));
        }

        /// <summary>
        /// Deletes a manufacturer by ID with a single Delete call and no separate lookup; on
        /// success, the response still reads ID and IDFieldName from M after the delete.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteManufacturer(ManufacturerDelete manufacturer)
        {
            DataBase DB;
            string RetVal = string.Empty;
            string ErrorScreen = string.Empty;
            string User_GUID = string.Empty;
            DateTime dtNull = DateTime.MinValue;
            System.Collections.Generic.List<OAWebAPI.Models.Error> Errors = new System.Collections.Generic.List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                if (LO.Connect(manufacturer.Token, ref DB, ref User_GUID))
                {
                    bool bRes;
                    Manufacturers M = new Manufacturers();
                    // Delete receives the ID and DB directly, so M is never loaded beforehand; a
                    // false result falls through to the shared error exit.
                    bRes = M.Delete((int)manufacturer.OA_ManufacturersID, DB, false);
                    if (bRes)
                    {
                        OAWebAPI.Models.ReturnID Output = new OAWebAPI.Models.ReturnID(); ;
                        Output.ID = M.ID;
                        Output.IDFieldName = M.IDFieldName;
                        M.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Output);
                    }
                    M.Dispose();
                }
            }
            catch (Exception aErr)
            {
                // The exception message is added to DB's error list so that the caller sees it in
                // the 400 body.
                T.AddError(DB, -1, aErr.Message, "", "", "ManufacturersController", "DeleteManufacturer", "JaldaDorWebService", "JaldaDor");
            }
            // Shared exit for a rejected token, a false Delete or a caught exception.
            Errors = T.CombineErrors(DB, User_GUID);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest((Errors));
        }
    }
}
