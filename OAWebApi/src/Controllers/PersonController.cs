/*
 * Creates, updates and deletes a person record over HTTP at api/Person, and every action follows
 * the same pattern. A fresh DataBase object is connected through LogOn.Connect using the request
 * token, and OA_BusinessObject.Person does the work on that connection. The outcome becomes either
 * Ok with a ReturnID or BadRequest with the errors collected on the connection. Create and update
 * copy only non-null request fields, so omitted fields keep their defaults or stored values. The
 * four child lists (addresses, bank accounts, legal identifiers, phones) are edited as DataTables
 * taken from the Person, all before Update is called, and every exit path closes and disposes the
 * connection.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Models;
using System.Net.Http;
using OAWebAPI.Controllers;
using System.Data;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// [controller] resolves to Person, so all three actions share the route api/Person and differ
    /// only by HTTP verb. The group name files them under the Related tables heading in generated
    /// API descriptions.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class PersonController : ControllerBase
    {
        private readonly ILogger<PersonController> _logger;

        public PersonController(ILogger<PersonController> logger)
        {
            _logger = logger;
        }

        // POST: api/Person
        [HttpPost]
        public async Task<ActionResult> PostPerson(PersonAdd person)
        {
            // Creates a person. With a valid token it starts a new Person with AddNew, fills its
            // fields and child tables from the request, and calls Update; true from Update yields
            // Ok with the new ID and its field name. A failed connect, Update returning false, or
            // an exception all fall through to the shared error tail, which turns the errors
            // gathered on s into a BadRequest.
            DataBase s;
            string x = "", sToken = "", sLoginName = "";
            int intVersion = 0, i;
            DateTime dLogonTime = DateTime.MinValue;
            List<Error> errors = new List<Error>();
            // s is created before the try so the catch block and the error tail can still record
            // errors on it and close it when Connect or later work throws.
            s = new DataBase();
            Tools T = new Tools();
            LogOn lg = new LogOn();
            try
            {
                // Connect takes the token and, through the ref parameters, sets up s and fills
                // sLoginName, which CombineErrors uses later. A false result skips everything
                // inside and goes straight to the error tail.
                if (lg.Connect(person.Token, ref s, ref sLoginName) == true)
                {
                    OA_BusinessObject.Person prn = new OA_BusinessObject.Person(); bool err;
                    // AddNew(s) is called before any field is set, so the assignments below apply
                    // to the new record on connection s.
                    prn.AddNew(s);
                    // Each request field is copied only when present. Nullable value-type fields
                    // are read with .Value after their null check, so a missing field keeps
                    // whatever value the property already had after AddNew.
                    if (person.Address != null) prn.Address = person.Address;
                    if (person.BirthDay != null) prn.BirthDay = person.BirthDay.Value;
                    if (person.CityName != null) prn.CityName = person.CityName;
                    if (person.ClockNumber != null) prn.ClockNumber = person.ClockNumber;
                    if (person.Code != null) prn.Code = person.Code;
                    if (person.Comment != null) prn.Comment = person.Comment;
                    if (person.CountryName != null) prn.CountryName = person.CountryName;
                    if (person.DebitorCreditorGroup != null) prn.DebitorCreditorGroup = person.DebitorCreditorGroup;
                    // The request property is spelled IsBithDayNull and feeds the business
                    // object's IsBirthDayNull.
                    if (person.IsBithDayNull != null) prn.IsBirthDayNull = person.IsBithDayNull.Value;
                    if (person.IsForeigner != null) prn.IsForeigner = person.IsForeigner.Value;
                    if (person.Name != null) prn.Name = person.Name;
                    if (person.OA_CityID != null) prn.OA_CityID = person.OA_CityID.Value;
                    if (person.OA_CountryID != null) prn.OA_CountryID = person.OA_CountryID.Value;
                    if (person.OA_DebitorCreditorGroupID != null) prn.OA_DebitorCreditorGroupID = person.OA_DebitorCreditorGroupID.Value;
                    if (person.OA_SalePriceTypesID != null) prn.OA_SalePriceTypesID = person.OA_SalePriceTypesID.Value;
                    if (person.SalePriceType != null) prn.SalePriceType = person.SalePriceType;
                    // VATType is cast straight to VATTypeENUM, and a C# enum cast does not check
                    // that the number is a defined member.
                    if (person.VATType != null) prn.VATType = (VATTypeENUM)person.VATType;
                    if (person.Zip != null) prn.Zip = person.Zip;
                    // addresses
                    DataTable dtAddresses, dtBankAccounts, dtLegalIdentifiers, dtPhones;
                    DataRow dr;
                    // All four tables come from prn itself. Rows are added to them here, and then
                    // prn.Update is called with no separate hand-off of the tables.
                    dtAddresses = prn.GetDataTablePersonAddresses();
                    dtBankAccounts = prn.GetDataTablePersonBankAccounts();
                    dtLegalIdentifiers = prn.GetDataTablePersonLegalIdentifiers();
                    dtPhones = prn.GetDataTablePersonPhones();

                    // A new person's child lists are built only from the request, so each table is
                    // emptied first, whatever it held.
                    dtAddresses.Clear();
                    dtBankAccounts.Clear();
                    dtLegalIdentifiers.Clear();
                    dtPhones.Clear();

                    // Each list is processed only when it has items; an empty list leaves its
                    // table empty after the Clear above.
                    if (person.PersonAddresses.Count() > 0)
                    {
                        for (i = 0; i < person.PersonAddresses.Count(); i++)
                        {
                            // NewRow only builds a detached row with the table's schema, and
                            // Rows.Add attaches it. Rows.Count - 1 is then that row's position:
                            // after the Clear, the third address added gets index 2.
                            dr = dtAddresses.NewRow();
                            dtAddresses.Rows.Add(dr);
                            int index = dtAddresses.Rows.Count - 1;

                            // Column names must match the table schema exactly. A null request
                            // field leaves the column at its default value for the new row.
                            if (person.PersonAddresses[i].Address != null) dtAddresses.Rows[index]["Address"] = person.PersonAddresses[i].Address;
                            if (person.PersonAddresses[i].Comment != null) dtAddresses.Rows[index]["Comment"] = person.PersonAddresses[i].Comment;
                            if (person.PersonAddresses[i].City != null) dtAddresses.Rows[index]["City"] = person.PersonAddresses[i].City;
                            if (person.PersonAddresses[i].Zip != null) dtAddresses.Rows[index]["Zip"] = person.PersonAddresses[i].Zip;
                            if (person.PersonAddresses[i].OA_CityID != null) dtAddresses.Rows[index]["OA_CityID"] = person.PersonAddresses[i].OA_CityID;
                            if (person.PersonAddresses[i].OA_CountryID != null) dtAddresses.Rows[index]["OA_CountryID"] = person.PersonAddresses[i].OA_CountryID;
                            if (person.PersonAddresses[i].Country != null) dtAddresses.Rows[index]["Country"] = person.PersonAddresses[i].Country;
                        }
                        // AcceptChanges runs once after the loop and marks the added rows
                        // Unchanged instead of Added.
                        dtAddresses.AcceptChanges();
                    }
                    if (person.PersonBankAccounts.Count() > 0)
                    {
                        for (i = 0; i < person.PersonBankAccounts.Count(); i++)
                        {
                            dr = dtBankAccounts.NewRow();
                            dtBankAccounts.Rows.Add(dr);
                            int index = dtBankAccounts.Rows.Count - 1;

                            if (person.PersonBankAccounts[i].Account != null) dtBankAccounts.Rows[index]["Account"] = person.PersonBankAccounts[i].Account;
                            // The column name is Bank code, with a space, unlike the request
                            // property BankCode.
                            if (person.PersonBankAccounts[i].BankCode != null) dtBankAccounts.Rows[index]["Bank code"] = person.PersonBankAccounts[i].BankCode;
                            if (person.PersonBankAccounts[i].OA_BanksID != null) dtBankAccounts.Rows[index]["OA_BanksID"] = person.PersonBankAccounts[i].OA_BanksID;
                            if (person.PersonBankAccounts[i].Comment != null) dtBankAccounts.Rows[index]["Comment"] = person.PersonBankAccounts[i].Comment;
                        }
                        dtBankAccounts.AcceptChanges();
                    }
                    if (person.PersonLegalIdentifiers.Count() > 0)
                    {
                        for (i = 0; i < person.PersonLegalIdentifiers.Count(); i++)
                        {
                            dr = dtLegalIdentifiers.NewRow();
                            dtLegalIdentifiers.Rows.Add(dr);
                            int index = dtLegalIdentifiers.Rows.Count - 1;

                            if (person.PersonLegalIdentifiers[i].Number != null) dtLegalIdentifiers.Rows[index]["Number"] = person.PersonLegalIdentifiers[i].Number;
                            if (person.PersonLegalIdentifiers[i].Date != null) dtLegalIdentifiers.Rows[index]["Date"] = person.PersonLegalIdentifiers[i].Date;
                            // The column name is Issued by, with a space, while the request
                            // property is IssuedBy.
                            if (person.PersonLegalIdentifiers[i].IssuedBy != null) dtLegalIdentifiers.Rows[index]["Issued by"] = person.PersonLegalIdentifiers[i].IssuedBy;
                            if (person.PersonLegalIdentifiers[i].Comment != null) dtLegalIdentifiers.Rows[index]["Comment"] = person.PersonLegalIdentifiers[i].Comment;
                        }
                        dtLegalIdentifiers.AcceptChanges();
                    }
                    if (person.PersonPhones.Count() > 0)
                    {
                        for (i = 0; i < person.PersonPhones.Count(); i++)
                        {
                            dr = dtPhones.NewRow();
                            dtPhones.Rows.Add(dr);
                            int index = dtPhones.Rows.Count - 1;

                            if (person.PersonPhones[i].Phone != null) dtPhones.Rows[index]["Phone"] = person.PersonPhones[i].Phone;
                            if (person.PersonPhones[i].Comment != null) dtPhones.Rows[index]["Comment"] = person.PersonPhones[i].Comment;
                        }
                        dtPhones.AcceptChanges();
                    }
                    // Update returns a bool. On false, prn is disposed and control leaves the if
                    // block for the error tail, which reports the errors collected on s.
                    err = prn.Update();
                    if (err == true)
                    {
                        // The ReturnID is filled from prn only after Update has run, pairing
                        // prn.ID with prn.IDFieldName.
                        ReturnID result = new ReturnID();
                        result.ID = prn.ID;
                        result.IDFieldName = prn.IDFieldName;

                        // The success path releases prn and the connection itself and returns
                        // early, so the shared tail below runs only on failure.
                        prn.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(result);
                    }
                    prn.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. Its message is stored on s as an error entry, and
                // control continues to the error tail, so the client receives a BadRequest with
                // the error list instead of an unhandled exception.
                T.AddError(s, -1, ex.Message, "", "", "PersonsController", "PostPerson", "JaldaDorWebService", "JaldaDor",ErrorTypeENUM.ErrorType_Error);
            }
            // CombineErrors reads the errors recorded on s, together with sLoginName, into the
            // response list. It runs while s is still open, before CloseDatabase and Dispose.
            errors = T.CombineErrors(s, sLoginName);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(errors);
        }
        // PUT: api/Person
        [HttpPut]
        public async Task<IActionResult> PutPerson(PersonUpdate person)
        {
            // Updates an existing person: it loads the record by OA_DebitorCreditorID, copies the
            // non-null fields, then merges each child list into its table. An item with ID 0
            // becomes a new row, and an item with a known ID updates its row, or deletes it when
            // DeleteRow is set. An unknown ID ends the request with BadRequest before Update runs.
            DataBase s;
            string x = "", sToken = "", sLoginName = "";
            int intVersion = 0, i;
            DateTime dLogonTime = DateTime.MinValue;
            List<Error> errors = new List<Error>();
            s = new DataBase();
            Tools T = new Tools();
            LogOn lg = new LogOn();
            try
            {
                if (lg.Connect(person.Token, ref s, ref sLoginName) == true)
                {
                    OA_BusinessObject.Person prn = new OA_BusinessObject.Person(); bool err;
                    // A false result from GetByID means the person was not loaded. This branch
                    // releases prn and the connection and returns the collected errors at once.
                    if (prn.GetByID(person.OA_DebitorCreditorID, s) == false)
                    {
                        errors = T.CombineErrors(s, sLoginName); prn.Dispose(); s.CloseDatabase(); s.Dispose(); return BadRequest(errors);
                    }
                    // Only non-null request fields overwrite the loaded values, so a partial
                    // request leaves every other field as it was loaded.
                    if (person.Address != null) prn.Address = person.Address;
                    if (person.BirthDay != null) prn.BirthDay = person.BirthDay.Value;
                    if (person.CityName != null) prn.CityName = person.CityName;
                    if (person.ClockNumber != null) prn.ClockNumber = person.ClockNumber;
                    if (person.Code != null) prn.Code = person.Code;
                    if (person.Comment != null) prn.Comment = person.Comment;
                    if (person.CountryName != null) prn.CountryName = person.CountryName;
                    if (person.DebitorCreditorGroup != null) prn.DebitorCreditorGroup = person.DebitorCreditorGroup;
                    if (person.IsBithDayNull != null) prn.IsBirthDayNull = person.IsBithDayNull.Value;
                    if (person.IsForeigner != null) prn.IsForeigner = person.IsForeigner.Value;
                    if (person.Name != null) prn.Name = person.Name;
                    if (person.OA_CityID != null) prn.OA_CityID = person.OA_CityID.Value;
                    if (person.OA_CountryID != null) prn.OA_CountryID = person.OA_CountryID.Value;
                    if (person.OA_DebitorCreditorGroupID != null) prn.OA_DebitorCreditorGroupID = person.OA_DebitorCreditorGroupID.Value;
                    if (person.OA_SalePriceTypesID != null) prn.OA_SalePriceTypesID = person.OA_SalePriceTypesID.Value;
                    if (person.SalePriceType != null) prn.SalePriceType = person.SalePriceType;
                    if (person.VATType != null) prn.VATType = (VATTypeENUM)person.VATType;
                    if (person.Zip != null) prn.Zip = person.Zip;

                    // addresses
                    DataTable dtAddresses,dtBankAccounts, dtLegalIdentifiers, dtPhones;
                    DataRow dr;
                    dtAddresses = prn.GetDataTablePersonAddresses();
                    dtBankAccounts = prn.GetDataTablePersonBankAccounts();
                    dtLegalIdentifiers = prn.GetDataTablePersonLegalIdentifiers();
                    dtPhones = prn.GetDataTablePersonPhones();
                    
                    // A Clear flag empties the loaded list, so the request items rebuild it. After
                    // a Clear, an item that names an existing nonzero ID finds no row and ends the
                    // request with the not-found error, so only ID 0 items can refill a cleared
                    // list.
                    if (person.ClearPersonAddresses == true) dtAddresses.Clear();
                    if (person.ClearPersonBankAccounts == true) dtBankAccounts.Clear();
                    if (person.ClearPersonLegalIdentifiers == true) dtLegalIdentifiers.Clear();
                    if (person.ClearPersonPhones == true) dtPhones.Clear();


                    if (person.PersonAddresses.Count() > 0)
                    {
                        // This starting value is replaced in both branches of the loop before
                        // index is used.
                        int index = dtAddresses.Rows.Count - 1;
                        for (i = 0; i < person.PersonAddresses.Count(); i++)
                        {
                            // The item's ID goes through ToString and Tools.GetIntValue. A result
                            // of 0 marks the item as a new row; any other value refers to a row
                            // already in the table.
                            int ID = Tools.GetIntValue(person.PersonAddresses[i].OA_DebitorCreditorAddressesID.ToString());
                            if (ID == 0) // new record
                            {
                                dr = dtAddresses.NewRow();
                                dtAddresses.Rows.Add(dr);
                                index = dtAddresses.Rows.Count - 1;
                            }
                            else
                            { //find existing record
                                // FindInDataTable looks up the ID, as a string, in the
                                // OA_DebitorCreditorAddressesID column and returns a row index,
                                // with -1 treated as not found. For example, ID 42 sitting in the
                                // third row gives index 2.
                                index = Tools.FindInDataTable(dtAddresses, "OA_DebitorCreditorAddressesID", ID.ToString(), 0, false);
                                if (index == -1)
                                {
                                    // One unknown ID fails the whole request: the error is
                                    // recorded on s, the collected errors are returned, and
                                    // prn.Update is never reached.
                                    T.AddError(s, -1, "OA_DebitorCreditorAddressesID=" + ID.ToString() + " not found in addresses list!  Debitor/Creditor (OA_DebitorCreditorID=" + person.OA_DebitorCreditorID.ToString() + ").", "", "", "personController", "Putperson", "JaldaDorWebService", "JaldaDor",ErrorTypeENUM.ErrorType_Error);
                                    errors = T.CombineErrors(s, sLoginName);
                                    s.Dispose();
                                    s.CloseDatabase();
                                    s.Dispose();
                                    return BadRequest(errors);
                                }
                                else
                                {
                                    // check for deletion
                                    if (Tools.GetBooleanValue(person.PersonAddresses[i].DeleteRow.ToString()) == true)
                                    {
                                        // Delete marks the row, and continue skips the column
                                        // writes below, because writing to a DataRow in the
                                        // Deleted state throws.
                                        dtAddresses.Rows[index].Delete();
                                        continue;
                                    }
                                }
                            }
                            // This point is reached for a new row or a found row that is not being
                            // deleted. Only non-null item fields are written, so an update item
                            // can change a single column and leave the others alone.
                            if (person.PersonAddresses[i].Address != null) dtAddresses.Rows[index]["Address"] = person.PersonAddresses[i].Address;
                            if (person.PersonAddresses[i].Comment != null) dtAddresses.Rows[index]["Comment"] = person.PersonAddresses[i].Comment;
                            if (person.PersonAddresses[i].City != null) dtAddresses.Rows[index]["City"] = person.PersonAddresses[i].City;
                            if (person.PersonAddresses[i].Zip != null) dtAddresses.Rows[index]["Zip"] = person.PersonAddresses[i].Zip;
                            if (person.PersonAddresses[i].OA_CityID != null) dtAddresses.Rows[index]["OA_CityID"] = person.PersonAddresses[i].OA_CityID;
                            if (person.PersonAddresses[i].Country != null) dtAddresses.Rows[index]["Country"] = person.PersonAddresses[i].Country;
                            if (person.PersonAddresses[i].OA_CountryID != null) dtAddresses.Rows[index]["OA_CountryID"] = person.PersonAddresses[i].OA_CountryID;
                        }
                        // AcceptChanges runs only after the whole loop. It removes rows marked
                        // Deleted, which shifts later positions, so running it inside the loop
                        // would leave indices found earlier pointing at the wrong rows.
                        dtAddresses.AcceptChanges();
                    }
                    // bank accounts
                    if (person.PersonBankAccounts.Count() > 0)
                    {
                        // This uses the same merge as the address list, keyed on
                        // OA_DebitorCreditorBankAccountsID: 0 adds a row, a found ID updates or
                        // deletes, and an unknown ID aborts.
                        int index = dtBankAccounts.Rows.Count - 1;
                        for (i = 0; i < person.PersonBankAccounts.Count(); i++)
                        {
                            int ID = Tools.GetIntValue(person.PersonBankAccounts[i].OA_DebitorCreditorBankAccountsID.ToString());
                            if (ID == 0) // new record
                            {
                                dr = dtBankAccounts.NewRow();
                                dtBankAccounts.Rows.Add(dr);
                                index = dtBankAccounts.Rows.Count - 1;
                            }
                            else
                            { //find existing record
                                index = Tools.FindInDataTable(dtBankAccounts, "OA_DebitorCreditorBankAccountsID", ID.ToString(), 0, false);
                                if (index == -1)
                                {
                                    // This is the same abort as for addresses; the message names
                                    // the bank account ID and the person's OA_DebitorCreditorID.
                                    T.AddError(s, -1, "OA_DebitorCreditorBankAccountsID=" + ID.ToString() + " not found in bank accounts list! Debitor/Creditor (OA_DebitorCreditorID=" + person.OA_DebitorCreditorID.ToString() + ").", "", "", "personController", "Putperson", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    errors = T.CombineErrors(s, sLoginName);
                                    s.Dispose();
                                    s.CloseDatabase();
                                    s.Dispose();
                                    return BadRequest(errors);
                                }
                                else
                                {
                                    // check for deletion
                                    if (Tools.GetBooleanValue(person.PersonBankAccounts[i].DeleteRow.ToString()) == true)
                                    {
                                        // Marking the row deleted and skipping the writes avoids
                                        // touching a Deleted row.
                                        dtBankAccounts.Rows[index].Delete();
                                        continue;
                                    }
                                }
                            }

                            if (person.PersonBankAccounts[i].Account != null) dtBankAccounts.Rows[index]["Account"] = person.PersonBankAccounts[i].Account;
                            if (person.PersonBankAccounts[i].BankCode != null) dtBankAccounts.Rows[index]["Bank code"] = person.PersonBankAccounts[i].BankCode;
                            if (person.PersonBankAccounts[i].OA_BanksID != null) dtBankAccounts.Rows[index]["OA_BanksID"] = person.PersonBankAccounts[i].OA_BanksID;
                            if (person.PersonBankAccounts[i].Comment != null) dtBankAccounts.Rows[index]["Comment"] = person.PersonBankAccounts[i].Comment;
                        }
                        dtBankAccounts.AcceptChanges();
                    }
                    // legalIdentifiers
                    if (person.PersonLegalIdentifiers.Count() > 0)
                    {
                        // This uses the same merge pattern, keyed on OA_LegalIdentifiersID.
                        int index = dtLegalIdentifiers.Rows.Count - 1;
                        for (i = 0; i < person.PersonLegalIdentifiers.Count(); i++)
                        {
                            int ID = Tools.GetIntValue(person.PersonLegalIdentifiers[i].OA_LegalIdentifiersID.ToString());
                            if (ID == 0) // new record
                            {
                                dr = dtLegalIdentifiers.NewRow();
                                dtLegalIdentifiers.Rows.Add(dr);
                                index = dtLegalIdentifiers.Rows.Count - 1;
                            }
                            else
                            { //find existing record
                                index = Tools.FindInDataTable(dtLegalIdentifiers, "OA_LegalIdentifiersID", ID.ToString(), 0, false);
                                if (index == -1)
                                {
                                    // An unknown legal identifier ID aborts the request the same
                                    // way, before any Update.
                                    T.AddError(s, -1, "OA_LegalIdentifiersID=" + ID.ToString() + " not found in legal identifier list! Debitor/Creditor (OA_DebitorCreditorID=" + person.OA_DebitorCreditorID.ToString() + ").", "", "", "personController", "Putperson", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    errors = T.CombineErrors(s, sLoginName);
                                    s.Dispose();
                                    s.CloseDatabase();
                                    s.Dispose();
                                    return BadRequest(errors);
                                }
                                else
                                {
                                    // check for deletion
                                    if (Tools.GetBooleanValue(person.PersonLegalIdentifiers[i].DeleteRow.ToString()) == true)
                                    {
                                        dtLegalIdentifiers.Rows[index].Delete();
                                        continue;
                                    }
                                }
                            }
                            if (person.PersonLegalIdentifiers[i].Number != null) dtLegalIdentifiers.Rows[index]["Number"] = person.PersonLegalIdentifiers[i].Number;
                            if (person.PersonLegalIdentifiers[i].Date != null) dtLegalIdentifiers.Rows[index]["Date"] = person.PersonLegalIdentifiers[i].Date;
                            if (person.PersonLegalIdentifiers[i].IssuedBy != null) dtLegalIdentifiers.Rows[index]["Issued by"] = person.PersonLegalIdentifiers[i].IssuedBy;
                            if (person.PersonLegalIdentifiers[i].Comment != null) dtLegalIdentifiers.Rows[index]["Comment"] = person.PersonLegalIdentifiers[i].Comment;
                        }
                        dtLegalIdentifiers.AcceptChanges();
                    }

                    // phones
                    if (person.PersonPhones.Count() > 0)
                    {
                        // This uses the same merge pattern for phones, keyed on
                        // OA_DebitorCreditorPhonesID.
                        int index = dtPhones.Rows.Count - 1;
                        for (i = 0; i < person.PersonPhones.Count(); i++)
                        {
                            int ID = Tools.GetIntValue(person.PersonPhones[i].OA_DebitorCreditorPhonesID.ToString());
                            if (ID == 0) // new record
                            {
                                dr = dtPhones.NewRow();
                                dtPhones.Rows.Add(dr);
                                index = dtPhones.Rows.Count - 1;

                            }
                            else
                            { //find existing record
                                index = Tools.FindInDataTable(dtPhones, "OA_DebitorCreditorPhonesID", ID.ToString(), 0, false);
                                if (index == -1)
                                {
                                    // An unknown phone ID aborts the request with the collected
                                    // errors, like the other lists.
                                    T.AddError(s, -1, "OA_DebitorCreditorPhonesID=" + ID.ToString() + " not found in phone list! Debitor/Creditor (OA_DebitorCreditorID=" + person.OA_DebitorCreditorID.ToString() + ").", "", "", "personController", "Putperson", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    errors = T.CombineErrors(s, sLoginName);
                                    s.Dispose();
                                    s.CloseDatabase();
                                    s.Dispose();
                                    return BadRequest(errors);
                                }
                                else
                                {
                                    // check for deletion
                                    if (Tools.GetBooleanValue(person.PersonPhones[i].DeleteRow.ToString()) == true)
                                    {
                                        dtPhones.Rows[index].Delete();
                                        continue;
                                    }
                                }
                            }
                            if (person.PersonPhones[i].Phone != null) dtPhones.Rows[index]["Phone"] = person.PersonPhones[i].Phone;
                            if (person.PersonPhones[i].Comment != null) dtPhones.Rows[index]["Comment"] = person.PersonPhones[i].Comment;
                        }
                        dtPhones.AcceptChanges();
                    }
                    // Update runs only after all four tables are merged. True returns Ok with the
                    // person's ID and key field name; false falls to the error tail.
                    err = prn.Update();
                    if (err == true)
                    {
                        ReturnID result = new ReturnID();
                        result.ID = prn.ID;
                        result.IDFieldName = prn.IDFieldName;

                        prn.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(result);
                    }
                    prn.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on s and reported through the shared tail
                // instead of propagating.
                T.AddError(s, -1, ex.Message, "", "", "PersonsController", "PutPerson", "JaldaDorWebService", "JaldaDor",ErrorTypeENUM.ErrorType_Error);
            }
            errors = T.CombineErrors(s, sLoginName);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(errors);
        }

        // DELETE: api/Person
        [HttpDelete]
        public async Task<IActionResult> DeletePerson(PersonDelete person)
        {
            // Deletes the person named by OA_DebitorCreditorID through Person.Delete on the
            // connected database. On true it answers Ok with ct.ID and ct.IDFieldName, read after
            // the delete; otherwise the errors on s go back as BadRequest.
            DataBase s;
            string x = "", sToken = "", sLoginName = "";
            int intVersion = 0, i;
            DateTime dLogonTime = DateTime.MinValue;
            List<Error> errors = new List<Error>();
            s = new DataBase();
            Tools T = new Tools();
            LogOn lg = new LogOn();
            try
            {
                if (lg.Connect(person.Token, ref s, ref sLoginName) == true)
                {
                    bool err; OA_BusinessObject.Person ct = new OA_BusinessObject.Person();
                    // ct is not loaded with GetByID first; Delete receives the ID and the
                    // connection directly.
                    err = ct.Delete(person.OA_DebitorCreditorID, s);
                    if (err == true)
                    {
                        ReturnID result = new ReturnID();
                        result.ID = ct.ID;
                        result.IDFieldName = ct.IDFieldName;

                        ct.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(result);
                    }
                    ct.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any exception is recorded on s and ends in the same BadRequest tail.
                T.AddError(s, -1, ex.Message, "", "", "PersonsController", "DeletePerson", "JaldaDorWebService", "JaldaDor",ErrorTypeENUM.ErrorType_Error);
            }
            errors = T.CombineErrors(s, sLoginName);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(errors);
        }
    }
}
