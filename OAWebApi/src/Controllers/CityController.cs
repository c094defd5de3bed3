/*
 * Exposes adding, updating and deleting of City records over HTTP, with one action per verb under
 * the api/City route. Each action follows the same path: the request's token is passed to
 * LogOn.Connect together with a fresh DataBase, and a City business object is created, loaded or
 * deleted on that database. Success returns a ReturnID with status 200. Every other outcome drops
 * to a shared tail that merges the recorded errors and the log-on message through
 * Tools.CombineErrors, closes and disposes the database, and returns the Error list with status
 * 400.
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
    //  Controls the adding, updating and deleting of the table City
    //---------------------------------------
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CityController : ControllerBase
    {
        private readonly ILogger<CityController> _logger;

        public CityController(ILogger<CityController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a City from the request body; only fields sent as non-null are written, so
        /// anything the client omits keeps whatever AddNew set up.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostCity(CityAdd city)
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
                // Connect receives the database by reference and a message slot; when it returns
                // false nothing else in the try runs, and the message later feeds CombineErrors
                // for the 400 response.
                if (LO.Connect(city.Token, ref DB, ref UserMessage))
                {
                    City c = new City();
                    // AddNew has to run before the field assignments so that they land on the new
                    // record that Update then saves.
                    c.AddNew(DB);
                    if (city.Name != null)
                    {
                        c.Name = city.Name;
                    }
                    // OA_CountryID is nullable here; the null check keeps .Value from throwing
                    // InvalidOperationException when the client leaves it out.
                    if (city.OA_CountryID != null)
                    {
                        c.OA_CountryID = city.OA_CountryID.Value;
                    }

                    // Update's boolean alone decides success; on false the City is disposed and
                    // control falls to the shared failure tail after the catch.
                    bool Ret = c.Update();

                    //-------------- Check if saving worked -----------------
                    if (Ret)
                    {
                        // ID and IDFieldName are copied out before Dispose, so the response
                        // carries the saved key (for example ID 42 together with the key field's
                        // name).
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
                // An exception is recorded through Tools.AddError against the same DataBase that
                // is passed to CombineErrors next, so that it can be reported with the other
                // errors.
                tls.AddError(DB, -1, ex.Message, "", "", "CitiesController", "PostCity", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed connect, a false Update or an exception; the database is
            // closed and disposed only after CombineErrors has read from it.
            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);

        }



        /// <summary>
        /// Changes an existing City: the record is loaded by OA_CityID first, and only non-null
        /// request fields overwrite the loaded values, so a body with just Name changes just the
        /// name.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutCity(CityUpdate city)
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
                if (LO.Connect(city.Token, ref DB, ref UserMessage))
                {

                    //------------- Get a reference to the current item -------------
                    City c = new City();
                    // GetByID looks up OA_CityID on this connection; a false result sends the
                    // request straight to a 400, so Update is never called on an object that was
                    // not loaded.
                    bool Exists = c.GetByID(city.OA_CityID, DB);

                    //------------- Check if it exists --------------
                    if (!Exists)
                    {
                        // This early exit does the same cleanup as the shared tail, and it also
                        // disposes c before returning.
                        ERR = tls.CombineErrors(DB, UserMessage);
                        c.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return BadRequest(ERR);
                    }

                    if (city.Name != null)
                    {
                        c.Name = city.Name;
                    }
                    if (city.OA_CountryID != null)
                    {
                        c.OA_CountryID = city.OA_CountryID.Value;
                    }

                    // Saves the merged values; a false result leaves the response to the shared
                    // failure tail.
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
                tls.AddError(DB, -1, ex.Message, "", "", "CitiesController", "Putcity", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);
        }

        /// <summary>
        /// Removes a City by OA_CityID; unlike PutCity there is no existence check first, so a
        /// missing row shows up only as Delete returning false.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteCity(CityDelete city)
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

            bool Ret;

            string err = "";
            try
            {
                if (LO.Connect(city.Token, ref DB, ref UserMessage))
                {

                    //------------- Delete the current item -------------
                    City c = new City();
                    // Delete takes the ID and the open database directly, so c is never loaded
                    // before the call.
                    Ret = c.Delete(city.OA_CityID, DB);

                    //------------- Check if deleting worked --------------
                    if (Ret)
                    {
                        // The response reads ID and IDFieldName from c after Delete, so it
                        // reflects whatever Delete left in those properties.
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
                tls.AddError(DB, -1, ex.Message, "", "", "CitiesController", "DeleteCity", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // The delete failure path: a false Delete, a failed connect or an exception all end
            // here with status 400.
            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);

        }
    }
}
