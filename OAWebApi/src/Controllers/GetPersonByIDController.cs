/*
 * Looks up one person record by ID for a caller identified by a token and returns it as a
 * PersonListItem together with its address, bank account, legal identifier and phone rows. The
 * request token opens a DataBase session through LogOn.Connect. Person.GetByID loads the record
 * over that session, and the Person's four GetDataTable calls supply child tables that are copied
 * row by row into the model's lists. Each exit closes and disposes the DataBase before returning.
 * A refused connection, a record that fails to load and a caught exception all end as BadRequest
 * carrying the list built by Tools.CombineErrors.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Controllers;
using System.Data;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token resolves to the class name without its Controller suffix, so this
    /// action is served at api/GetPersonByID.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class GetPersonByIDController : ControllerBase
    {
        private readonly ILogger<GetPersonByIDController> _logger;

        public GetPersonByIDController(ILogger<GetPersonByIDController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<Models.PersonListItem>> PostPersonListItem(Models.Person person)
        {
            // Declared before the try so the catch block can still record the error on this object
            // and close it.
            OA_BusinessObject.DataBase s;

            string x = "";
            string AccessError = "";
            string ConnectionError = ""; ;
            DateTime dateTimeValue = DateTime.MinValue;
            List<OAWebAPI.Models.Error> errors = new List<OAWebAPI.Models.Error>();

            s = new OA_BusinessObject.DataBase();
            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn lo = new OAWebAPI.Controllers.LogOn();

            try
            {
                // Connect receives the DataBase and the error string by reference, so it may
                // replace the session object and set ConnectionError. A false result skips the
                // whole lookup and lands on the exit after this block.
                if (lo.Connect(person.Token, ref s, ref ConnectionError))
                {
                    OA_BusinessObject.Person c = new OA_BusinessObject.Person();

                    // A false result sends the request down the error path: the Person and the
                    // DataBase are released, and the combined errors are returned as a 400.
                    bool b = c.GetByID((int)person.OA_DebitorCreditorID, s);

                    if (b == false)
                    {
                        errors = t.CombineErrors(s, ConnectionError);
                        c.Dispose();
                        s.CloseDatabase();
                        s.Dispose();

                        return BadRequest(errors);
                    }

                    OAWebAPI.Models.PersonListItem personListItem = new Models.PersonListItem();

                    // Header fields are copied one to one from the loaded Person. VATType is cast
                    // to int for the model.
                    personListItem.OA_DebitorCreditorID = c.ID;
                    personListItem.Address = c.Address;
                    personListItem.BirthDay = c.BirthDay;
                    personListItem.CityName = c.CityName;
                    personListItem.ClockNumber = c.ClockNumber;
                    personListItem.Code = c.Code;
                    personListItem.Comment = c.Comment;
                    personListItem.CountryName = c.CountryName;
                    personListItem.DebitorCreditorGroup = c.DebitorCreditorGroup;
                    personListItem.IsBithDayNull = c.IsBirthDayNull;
                    personListItem.IsForeigner = c.IsForeigner;
                    personListItem.Name = c.Name;
                    personListItem.OA_CityID = c.OA_CityID;
                    personListItem.OA_CountryID = c.OA_CountryID;
                    personListItem.OA_DebitorCreditorGroupID = c.OA_DebitorCreditorGroupID;
                    personListItem.OA_SalePriceTypesID = c.OA_SalePriceTypesID;
                    personListItem.SalePriceType = c.SalePriceType;
                    personListItem.VATType = (int)c.VATType;
                    personListItem.Zip = c.Zip;

                    // Each child table is read from the loaded Person. Every row becomes one model
                    // object, appended in table order, so a table with no rows adds nothing to its
                    // list.
                    DataTable t_PersonAddresses = c.GetDataTablePersonAddresses(0);

                    if (t_PersonAddresses.Rows.Count > 0)
                    {

                        for (int i = 0; i < t_PersonAddresses.Rows.Count; i++)
                        {
                            Models.PersonAddress personAddress = new Models.PersonAddress();

                            // The two ID columns are unboxed with a direct (int) cast, so every
                            // row must hold a non-null int there. DBNull or another type throws
                            // InvalidCastException, which the catch turns into a 400. Other
                            // columns pass through Tools.NullValue with a fallback, and numeric
                            // columns use "0" so that Convert.ToInt32 receives a parsable string
                            // when the fallback is used.
                            personAddress.OA_DebitorCreditorAddressesID = (int)t_PersonAddresses.Rows[i]["OA_DebitorCreditorAddressesID"];
                            personAddress.OA_DebitorCreditorID = (int)t_PersonAddresses.Rows[i]["OA_DebitorCreditorID"];
                            personAddress.Address = OAWebAPI.Controllers.Tools.NullValue(t_PersonAddresses.Rows[i]["Address"],"");
                            personAddress.Comment = OAWebAPI.Controllers.Tools.NullValue(t_PersonAddresses.Rows[i]["Comment"], "");
                            personAddress.SequenceNumber = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_PersonAddresses.Rows[i]["SequenceNumber"], "0"));
                            personAddress.City = OAWebAPI.Controllers.Tools.NullValue(t_PersonAddresses.Rows[i]["City"], "");
                            personAddress.Zip = OAWebAPI.Controllers.Tools.NullValue(t_PersonAddresses.Rows[i]["Zip"], "");
                            personAddress.OA_CityID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_PersonAddresses.Rows[i]["OA_CityID"], "0"));
                            personAddress.OA_CountryID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_PersonAddresses.Rows[i]["OA_CountryID"], "0"));
                            personAddress.Country = OAWebAPI.Controllers.Tools.NullValue(t_PersonAddresses.Rows[i]["Country"], "");

                            personListItem.PersonAddresses.Add(personAddress);
                        }
                    }

                    DataTable t_PersonBankAccounts = c.GetDataTablePersonBankAccounts(0);

                    if (t_PersonBankAccounts.Rows.Count > 0)
                    {
                        for (int i = 0; i < t_PersonBankAccounts.Rows.Count; i++)
                        {
                            Models.PersonBankAccount personBankAccount = new Models.PersonBankAccount();

                            personBankAccount.OA_DebitorCreditorBankAccountsID = (int)t_PersonBankAccounts.Rows[i]["OA_DebitorCreditorBankAccountsID"];
                            personBankAccount.OA_DebitorCreditorID = (int)t_PersonBankAccounts.Rows[i]["OA_DebitorCreditorID"];
                            personBankAccount.OA_BanksID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_PersonBankAccounts.Rows[i]["OA_BanksID"], "0"));
                            personBankAccount.Account = OAWebAPI.Controllers.Tools.NullValue(t_PersonBankAccounts.Rows[i]["Account"], "");
                            // These column names contain spaces and must match the table from
                            // GetDataTablePersonBankAccounts exactly. A name the table lacks makes
                            // the DataRow indexer throw ArgumentException, which ends in the
                            // catch.
                            personBankAccount.BankCode = OAWebAPI.Controllers.Tools.NullValue(t_PersonBankAccounts.Rows[i]["Bank code"], "");
                            personBankAccount.BankName = OAWebAPI.Controllers.Tools.NullValue(t_PersonBankAccounts.Rows[i]["Bank name"], "");
                            personBankAccount.Code = OAWebAPI.Controllers.Tools.NullValue(t_PersonBankAccounts.Rows[i]["Code"], "");
                            personBankAccount.Comment = OAWebAPI.Controllers.Tools.NullValue(t_PersonBankAccounts.Rows[i]["Comment"], "");
                            personBankAccount.SequenceNumber = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_PersonBankAccounts.Rows[i]["SequenceNumber"], "0"));

                            personListItem.PersonBankAccounts.Add(personBankAccount);

                        }
                    }

                    DataTable t_PersonLegalIdentifiers = c.GetDataTablePersonLegalIdentifiers(0);

                    if (t_PersonLegalIdentifiers.Rows.Count > 0)
                    {
                        for (int i = 0; i < t_PersonLegalIdentifiers.Rows.Count; i++)
                        {
                            Models.PersonLegalIdentifier personLegalIdentifier = new Models.PersonLegalIdentifier();

                            personLegalIdentifier.OA_LegalIdentifiersID = (int)t_PersonLegalIdentifiers.Rows[i]["OA_LegalIdentifiersID"];
                            personLegalIdentifier.OA_DebitorCreditorID = (int)t_PersonLegalIdentifiers.Rows[i]["OA_DebitorCreditorID"];
                            personLegalIdentifier.Number = OAWebAPI.Controllers.Tools.NullValue(t_PersonLegalIdentifiers.Rows[i]["Number"], "");
                            // When IsDate rejects the raw value, Date keeps whatever the new
                            // PersonLegalIdentifier already held and Convert.ToDateTime is never
                            // reached.
                            if (OAWebAPI.Controllers.Tools.IsDate(t_PersonLegalIdentifiers.Rows[i]["Date"]) == true)
                            {
                                personLegalIdentifier.Date = Convert.ToDateTime(t_PersonLegalIdentifiers.Rows[i]["Date"]);

                            }
                            personLegalIdentifier.IssuedBy = OAWebAPI.Controllers.Tools.NullValue(t_PersonLegalIdentifiers.Rows[i]["Issued by"], "");
                            personLegalIdentifier.Comment = OAWebAPI.Controllers.Tools.NullValue(t_PersonLegalIdentifiers.Rows[i]["Comment"], "");
                            personLegalIdentifier.SequenceNumber = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_PersonLegalIdentifiers.Rows[i]["SequenceNumber"], "0"));

                            personListItem.PersonLegalIdentifiers.Add(personLegalIdentifier);
                        }
                    }

                    DataTable t_PersonPhones = c.GetDataTablePersonPhones(0);

                    if (t_PersonPhones.Rows.Count > 0)
                    {
                        for (int i = 0; i < t_PersonPhones.Rows.Count; i++)
                        {
                            Models.PersonPhone personPhone = new Models.PersonPhone();

                            personPhone.OA_DebitorCreditorPhonesID = (int)t_PersonPhones.Rows[i]["OA_DebitorCreditorPhonesID"];
                            personPhone.OA_DebitorCreditorID = (int)t_PersonPhones.Rows[i]["OA_DebitorCreditorID"];
                            personPhone.Phone = OAWebAPI.Controllers.Tools.NullValue(t_PersonPhones.Rows[i]["Phone"], "");
                            personPhone.Comment = OAWebAPI.Controllers.Tools.NullValue(t_PersonPhones.Rows[i]["Comment"], "");
                            personPhone.SequenceNumber = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_PersonPhones.Rows[i]["SequenceNumber"], "0"));
   
                            personListItem.PersonPhones.Add(personPhone);
                        }
                    }

                    // The success path releases objects in the same order as the error path: the
                    // Person first, then the session is closed and disposed. Returning the model
                    // directly lets ActionResult<T> wrap it as a 200 response.
                    c.Dispose();
                    s.CloseDatabase();
                    s.Dispose();

                    return personListItem;
                }

                // Reached only when Connect returns false. No Person exists yet, so only the
                // DataBase is released.
                errors = t.CombineErrors(s, ConnectionError);
                s.CloseDatabase();
                s.Dispose();


                return BadRequest(errors);
            }
            catch (Exception ex)
            {
                // The exception message is recorded on the DataBase object through AddError before
                // CombineErrors is called on that same object.
                t.AddError(s, -1, ex.Message, "", "", "GetPersonByIDController", "PostPerson", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);

                errors = t.CombineErrors(s, ConnectionError);
                s.CloseDatabase();
                s.Dispose();


                return BadRequest(errors);
            }
        }
    }
}
