/*
 * Creates, updates and deletes currencies over HTTP at api/Currency with POST, PUT and DELETE.
 * Each action opens its own DataBase, logs on via LogOn.Connect, works on a Currency business
 * object and closes the database before responding. A currency's image travels as a Base64 string
 * and is decoded to bytes on the way in; an empty string clears the image, while null leaves it as
 * it is. Success gives 200 with a ReturnID of ID and ID field name, and every failure gives 400
 * with the errors that Tools.CombineErrors gathers from the database.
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
    /// [controller] resolves to Currency, so the three actions share api/Currency and are told
    /// apart by HTTP verb; [ApiController] binds each request model from the body.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CurrencyController : ControllerBase
    {
        private readonly ILogger<CurrencyController> _logger;

        public CurrencyController(ILogger<CurrencyController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult> PostCurrency(CurrencyAdd currency)
        {
            // Passed by ref to Connect, so cleanup at the end works on whatever instance Connect
            // left here.
            DataBase db;
            string logId = "";
            string error = "";
            string aut_token = "";
            int currenciesCount = 0;
            DateTime dbObjectMaxDate;
            bool ddlIsOk;
            bool isNew = false;

            List<Error> returnErrorsList = new List<Error>();

            // Fill db object
            db = new DataBase();

            // Initialize classes
            Tools tools = new Tools();
            LogOn login = new LogOn();

            try
            {
                // Connect
                if (login.Connect(currency.Token, ref db, ref aut_token))
                {
                    Currency newCurrency = new Currency();
                    // AddNew(db) prepares the new currency before its fields are assigned; unlike
                    // cost units, no parent ID is involved.
                    newCurrency.AddNew(db);

                    // Fill Values
                    if (currency.Currency_ != null)
                    {
                        newCurrency.Currency_ = currency.Currency_;
                    }
                    if (currency.Name != null)
                    {
                        newCurrency.Name = currency.Name;
                    }
                    // ImageString has three cases: null keeps the current image, an empty string
                    // sets Image to null, and any other text is decoded from Base64; for example,
                    // "AQID" becomes the bytes 1, 2, 3.
                    if (currency.ImageString != null)
                    {
                        if (currency.ImageString != "")
                        {
                            // Text that is not valid Base64 makes Convert.FromBase64String throw
                            // FormatException, which the catch below turns into a recorded error
                            // and a 400 response.
                            newCurrency.Image = Convert.FromBase64String(currency.ImageString);
                        }
                        else
                        {
                            newCurrency.Image = null;
                        }
                    }

                    // Save
                    ddlIsOk = newCurrency.Update(isNew);
                    if (ddlIsOk == true)
                    {
                        // ID and IDFieldName are read from the business object before it is
                        // disposed.
                        ReturnID postResult = new ReturnID() { ID = newCurrency.ID, IDFieldName = newCurrency.IDFieldName };

                        // Clean
                        newCurrency.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(postResult);
                    }

                    // Clean
                    newCurrency.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is stored through AddError against db rather than
                // rethrown, so it appears in the list CombineErrors returns.
                tools.AddError(db, -1, ex.Message, "", "", "CurrenciesController", "PostCurrency", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Failed log-on, failed Update and caught exceptions all end here with the combined
            // error list.
            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }

        [HttpPut]
        public async Task<IActionResult> PutCurrency(CurrencyUpdate currency)
        {
            DataBase db;
            string logId = "";
            string error = "";
            string aut_token = "";
            DateTime dbObjectMaxDate;
            bool ddlIsOk;
            bool isNew = false;

            List<Error> returnErrorsList = new List<Error>();

            // Fill db object
            db = new DataBase();

            // Initialize classes
            Tools tools = new Tools();
            LogOn login = new LogOn();

            // Connect
            try
            {
                if (login.Connect(currency.Token, ref db, ref aut_token))
                {
                    // Search in data base
                    Currency dbCurrency = new Currency();
                    // GetByID also receives the current local time from DateTime.Now; if the
                    // lookup fails, the method returns 400 at once without applying any change.
                    ddlIsOk = dbCurrency.GetByID(currency.OA_CurrenciesID, DateTime.Now, db);
                    if (ddlIsOk == false)
                    {
                        returnErrorsList = tools.CombineErrors(db, aut_token);

                        // Clean
                        dbCurrency.Dispose();

                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(returnErrorsList);
                    }

                    // Fill db Values
                    if (currency.Currency_ != null)
                    {
                        dbCurrency.Currency_ = currency.Currency_;
                    }
                    if (currency.Name != null)
                    {
                        dbCurrency.Name = currency.Name;
                    }
                    // The same three-way ImageString rule as in POST applies to the loaded record,
                    // and invalid Base64 again ends in the catch.
                    if (currency.ImageString != null)
                    {
                        if (currency.ImageString != "")
                        {
                            dbCurrency.Image = Convert.FromBase64String(currency.ImageString);
                        }
                        else
                        {
                            dbCurrency.Image = null;
                        }
                    }

                    // Save
                    ddlIsOk = dbCurrency.Update(isNew);
                    // Only a true result from Update returns 200; otherwise the object is disposed
                    // and the method falls through to the error response.
                    if (ddlIsOk == true)
                    {
                        ReturnID putResult = new ReturnID() { ID = dbCurrency.ID, IDFieldName = dbCurrency.IDFieldName };

                        // Clean
                        dbCurrency.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(putResult);
                    }

                    // Clean
                    dbCurrency.Dispose();
                }
            }
            catch (Exception ex)
            {
                tools.AddError(db, -1, ex.Message, "", "", "CurrenciesController", "PutCurrency", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }

        [HttpDelete]
        public async Task<IActionResult> DeleteCurrency(CurrencyDelete currency)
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
                if (login.Connect(currency.Token, ref db, ref aut_token))
                {
                    // Search in data base
                    Currency dbCurrency = new Currency();
                    // Delete works from the ID alone, with no GetByID first; the returned ID and
                    // IDFieldName are whatever the object holds after a successful Delete.
                    ddlIsOk = dbCurrency.Delete(currency.OA_CurrenciesID, db);
                    if (ddlIsOk == true)
                    {
                        ReturnID deleteResult = new ReturnID() { ID = dbCurrency.ID, IDFieldName = dbCurrency.IDFieldName };

                        // Clean
                        dbCurrency.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(deleteResult);
                    }

                    // Clean
                    dbCurrency.Dispose();
                }
            }
            catch (Exception ex)
            {
                tools.AddError(db, -1, ex.Message, "", "", "CurrenciesController", "DeleteCurrency", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // A false result from Delete or a caught exception reaches this point and is returned
            // as 400 with the combined errors.
            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }
    }
}
