/*
 * Creates, partly updates and deletes country records through POST, PUT and DELETE. Each action
 * builds its own DataBase, opens it with the request token through LogOn.Connect, and works on one
 * Country business object. On success it returns a ReturnID holding the record's ID and ID field
 * name. Every other outcome falls through to one exit: a refused token, a false Update or Delete,
 * or any exception. That exit asks Tools.CombineErrors for the errors held on the DataBase and
 * returns them as BadRequest. The DataBase is closed and disposed on every path that returns.
 */
namespace OAWebAPI.Controllers
{
    using OAWebAPI.Controllers;
    using OAWebAPI.Models;
    using OAWebAPI.Models;
    using OA_BusinessObject;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// Routed at api/Country, although the file and the error source name say Countries. Callers
    /// must use the route name.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CountryController : ControllerBase
    {
        private readonly ILogger<CountryController> _logger;

        public CountryController(ILogger<CountryController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a country from the fields sent. The response holds the ID and ID field name that
        /// the Country object carries after Update succeeds.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostCountry(CountryAdd country)
        {
            DataBase db;
            string logId = "";
            string error = "";
            string aut_token = "";
            int countriesCount = 0;
            DateTime dbObjectMaxDate;
            bool ddlIsOk;

            List<Error> returnErrorsList = new List<Error>();

            // Fill db object
            db = new DataBase();

            // Initialize classes
            Tools tools = new Tools();
            LogOn login = new LogOn();

            // If Connect returns false, the try block does nothing else and the method falls
            // through to the shared exit below. That exit returns whatever errors the DataBase
            // holds.
            try
            {
                // Connect
                if (login.Connect(country.Token, ref db, ref aut_token))
                {
                    Country newCountry = new Country();
                    // AddNew binds the row to db before any values are set. Null request fields
                    // keep the defaults from AddNew.
                    newCountry.AddNew(db);

                    // Fill Values
                    if (country.CountryCode != null)
                    {
                        // Only non-null fields are copied, so an empty string is not skipped and
                        // is stored as sent.
                        newCountry.CountryCode = country.CountryCode;
                    }
                    if (country.Name != null)
                    {
                        newCountry.Name = country.Name;
                    }
                    if (country.NumericCode != null)
                    {
                        newCountry.NumericCode = country.NumericCode;
                    }

                    // Save
                    ddlIsOk = newCountry.Update();

                    // A false Update skips this block. The object is disposed below and the
                    // request ends at the shared error exit.
                    if (ddlIsOk == true)
                    {
                        // ID and IDFieldName are copied out before newCountry is disposed, so the
                        // response does not depend on the object afterwards.
                        ReturnID postResult = new ReturnID() { ID = newCountry.ID, IDFieldName = newCountry.IDFieldName };

                        // Clean
                        newCountry.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(postResult);
                    }

                    // Clean
                    newCountry.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The source name recorded here is "CountriesController". Log searches should use
                // that, not the class name.
                tools.AddError(db, -1, ex.Message, "", "", "CountriesController", "PostCountry", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Shared failure exit. aut_token was passed by ref to Connect and now goes with db to
            // CombineErrors to build the error list.
            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }

        /// <summary>
        /// Partial update. Only fields sent as non-null replace stored values.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutCountry(CountryUpdate country)
        {
            DataBase db;
            string logId = "";
            string error = "";
            string aut_token = "";
            DateTime dbObjectMaxDate;
            bool ddlIsOk;

            List<Error> returnErrorsList = new List<Error>();

            // Fill db object
            db = new DataBase();

            // Initialize classes
            Tools tools = new Tools();
            LogOn login = new LogOn();

            // Connect
            try
            {
                if (login.Connect(country.Token, ref db, ref aut_token))
                {
                    // Search in data base
                    Country dbCountry = new Country();
                    // An unknown ID stops here with the lookup errors. No update is attempted.
                    ddlIsOk = dbCountry.GetByID(country.OA_CountryID, db);
                    if (ddlIsOk == false)
                    {
                        // This early exit returns the lookup errors before any field is assigned.
                        // It closes and disposes db itself rather than using the exit at the
                        // bottom.
                        returnErrorsList = tools.CombineErrors(db, aut_token);

                        // Clean
                        dbCountry.Dispose();

                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(returnErrorsList);
                    }

                    // Fill db Values
                    if (country.CountryCode != null)
                    {
                        // An omitted field keeps its stored value, while an empty string is not
                        // null and does overwrite it.
                        dbCountry.CountryCode = country.CountryCode;
                    }
                    if (country.Name != null)
                    {
                        dbCountry.Name = country.Name;
                    }
                    if (country.NumericCode != null)
                    {
                        dbCountry.NumericCode = country.NumericCode;
                    }

                    // Save
                    ddlIsOk = dbCountry.Update();

                    // On success, the ID is read back from dbCountry after Update, so it is the
                    // record loaded by GetByID.
                    if (ddlIsOk == true)
                    {
                        ReturnID putResult = new ReturnID() { ID = dbCountry.ID, IDFieldName = dbCountry.IDFieldName };

                        // Clean
                        dbCountry.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(putResult);
                    }

                    // Clean
                    dbCountry.Dispose();
                }
            }
            catch (Exception ex)
            {
                tools.AddError(db, -1, ex.Message, "", "", "CountriesController", "PutCountry", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached when Connect or Update returns false, or after a caught exception.
            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }

        /// <summary>
        /// Deletes by OA_CountryID. Success returns the ID as held by the object after Delete.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteCountry(CountryDelete country)
        {
            DataBase db;
            string logId = "";
            string error = "";
            string aut_token = "";
            DateTime dbObjectMaxDate;
            bool ddlIsOk;
            string code = "";

            List<Error> returnErrorsList = new List<Error>();

            // Fill db object
            db = new DataBase();

            // Initialize classes
            Tools tools = new Tools();
            LogOn login = new LogOn();

            // Connect
            try
            {
                if (login.Connect(country.Token, ref db, ref aut_token))
                {
                    // Search in data base
                    Country dbCountry = new Country();
                    // Delete takes the ID and db directly, with no GetByID first. Whether the ID
                    // exists is therefore settled inside Delete, and a false result goes to the
                    // shared error exit.
                    ddlIsOk = dbCountry.Delete(country.OA_CountryID, db);
                    if (ddlIsOk == true)
                    {
                        ReturnID deleteResult = new ReturnID() { ID = dbCountry.ID, IDFieldName = dbCountry.IDFieldName };

                        // Clean
                        dbCountry.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(deleteResult);
                    }

                    // Clean
                    dbCountry.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from Connect, Delete or Dispose all land here as one error with code
                // -1, under the method name DeleteCountry.
                tools.AddError(db, -1, ex.Message, "", "", "CountriesController", "DeleteCountry", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }
    }
}
