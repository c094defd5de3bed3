/*
 * Exposes the owner record over HTTP: a POST returns the owner with its addresses, bank accounts
 * and phones, and a PUT merges a partial change set into the same data and saves it. Each action
 * creates its own DataBase, Tools and LogOn objects, so no state is shared between requests.
 * LogOn.Connect must succeed on the request token before any owner data is read. The owner
 * business object loads through Get, exposes three child DataTables, and is written back through
 * Update. Errors are recorded on the DataBase object, gathered by Tools.CombineErrors and returned
 * with 400 Bad Request, after which the owner object and database are disposed.
 */
using System.Data;
using OAWebAPI.Models;
using System.Xml.Serialization;
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Http.HttpResults;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token resolves to the class name without its Controller suffix, so both
    /// actions share the route api/Owner and differ only by HTTP verb. ApiController makes the
    /// complex parameter bind from the request body and returns 400 automatically when model
    /// validation fails. GroupName places the actions in the "Main" API explorer document.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Main")]
    public class OwnerController : ControllerBase
    {
        /// <summary>
        /// Logger supplied by dependency injection through the constructor.
        /// </summary>
        private readonly ILogger<OwnerController> _logger;

        public OwnerController(ILogger<OwnerController> logger)
        {
            _logger = logger;
        }

        // POST: api/Owner
        [HttpPost]
        public async Task<ActionResult<OwnerListItem>> GetOwner(OwnerGet owner)
        {
            // Reads the owner for the database the token connects to and copies it into an
            // OwnerListItem. Of the request body, only Token is read. On success the item is
            // returned as 200 OK; a failed logon, a failed Get or any exception yields 400 with
            // the combined error list.
            DataBase? Database;
            string UserName = "";
            List<Error>? errors = new();


            // Created before the try so the catch block can record the exception on it and close
            // it.
            Database = new OA_BusinessObject.DataBase();
            Tools tools = new ();
            LogOn logon = new LogOn();
            try
            {
                // Connect checks the token and, through the ref parameters, can replace the
                // DataBase instance and set the user name. A false result goes to the error exit
                // after this block rather than throwing.
                if (logon.Connect(owner.Token, ref Database, ref UserName))
                {
                    OA_BusinessObject.Owner owner1 = new();
                    // Get loads the owner record. On failure the errors it recorded on Database
                    // are combined and returned before any child table is read.
                    if (!owner1.Get(Database, false))
                    {
                        errors = tools.CombineErrors(Database, UserName);
                        owner1.Dispose();
                        Database.CloseDatabase();
                        Database.Dispose();
                        return BadRequest(errors);
                    }

                    // Scalar owner fields are copied one by one, so a new column on Owner needs a
                    // matching line here and in PutOwner.
                    OwnerListItem ownerListItem = new();
                    ownerListItem.Address = owner1.Address;
                    ownerListItem.CityName = owner1.CityName;
                    ownerListItem.Code = owner1.Code;
                    ownerListItem.CountryName = owner1.CountryName;
                    ownerListItem.FirstPerson = owner1.FirstPerson;
                    ownerListItem.Name = owner1.Name;
                    ownerListItem.OA_CityID = owner1.OA_CityID;
                    ownerListItem.OA_CountryID = owner1.OA_CountryID;
                    ownerListItem.SecondPerson = owner1.SecondPerson;
                    ownerListItem.VATType = owner1.VATType;
                    ownerListItem.Zip = owner1.Zip;
                    // Each child table is read row by row. Every column goes through
                    // Tools.NullValue, with "0" for numeric columns followed by Convert.ToInt32,
                    // and "" for text columns. If a numeric column holds text that is not a whole
                    // number, Convert.ToInt32 throws FormatException and the catch block turns the
                    // whole request into a 400.
                    DataTable owner_addresses = owner1.GetDataTableOwnerAddresses(0);
                    if (owner_addresses.Rows.Count > 0)
                    {
                        for (int i = 0; i < owner_addresses.Rows.Count; i++)
                        {
                            OwnerAddress ownerAddress = new();
                            ownerAddress.OA_OwnerAddressesID =
                                Convert.ToInt32(Tools.NullValue(owner_addresses.Rows[i]["OA_OwnerAddressesID"], "0"));
                            ownerAddress.Address = Tools.NullValue(owner_addresses.Rows[i]["Address"], "");
                            ownerAddress.Comment = Tools.NullValue(owner_addresses.Rows[i]["Comment"], "");
                            ownerAddress.OA_ParametersID =
                                Convert.ToInt32(Tools.NullValue(owner_addresses.Rows[i]["OA_ParametersID"], "0"));
                            ownerAddress.SequenceNumber =
                                Convert.ToInt32(Tools.NullValue(owner_addresses.Rows[i]["SequenceNumber"], "0"));
                            ownerAddress.City = Tools.NullValue(owner_addresses.Rows[i]["City"], "");
                            ownerAddress.Zip = Tools.NullValue(owner_addresses.Rows[i]["Zip"], "");
                            ownerAddress.OA_CityID =
                                Convert.ToInt32(Tools.NullValue(owner_addresses.Rows[i]["OA_CityID"], "0"));
                            ownerAddress.OA_CountryID =
                                Convert.ToInt32(Tools.NullValue(owner_addresses.Rows[i]["OA_CountryID"], "0"));
                            ownerAddress.Country = Tools.NullValue(owner_addresses.Rows[i]["Country"], "");
                            ownerListItem.OwnerAddresses.Add(ownerAddress);
                        }
                    }
                    // Bank-account columns are looked up by names containing spaces, such as "Bank
                    // code". These must match the DataTable exactly, or the DataRow indexer throws
                    // ArgumentException.
                    DataTable owner_bank_accounts = owner1.GetDataTableOwnerBankAccounts(0);
                    if (owner_bank_accounts.Rows.Count > 0)
                    {
                        for (int i = 0; i < owner_bank_accounts.Rows.Count; i++)
                        {
                            OwnerBankAccount ownerBankAccount = new();
                            ownerBankAccount.OA_OwnerBankAccountsID =
                                Convert.ToInt32(Tools.NullValue(owner_bank_accounts.Rows[i]["OA_OwnerBankAccountsID"],
                                "0"));
                            ownerBankAccount.OA_BanksID =
                                Convert.ToInt32(Tools.NullValue(owner_bank_accounts.Rows[i]["OA_BanksID"], "0"));
                            ownerBankAccount.Account = Tools.NullValue(owner_bank_accounts.Rows[i]["Account"], "");
                            ownerBankAccount.OA_AccountsID =
                                Convert.ToInt32(Tools.NullValue(owner_bank_accounts.Rows[i]["OA_AccountsID"], "0"));
                            ownerBankAccount.RelatedAccountingAccount = Tools.NullValue(
                                owner_bank_accounts.Rows[i]["Related accounting account"], "");
                            ownerBankAccount.RelatedAccountingName = Tools.NullValue(
                                owner_bank_accounts.Rows[i]["Related accounting name"], "");
                            ownerBankAccount.BankCode = Tools.NullValue(owner_bank_accounts.Rows[i]["Bank code"], "");
                            ownerBankAccount.BankName = Tools.NullValue(owner_bank_accounts.Rows[i]["Bank name"], "");
                            ownerBankAccount.SequenceNumber =
                                Convert.ToInt32(Tools.NullValue(owner_bank_accounts.Rows[i]["SequenceNumber"], "0"));
                            ownerBankAccount.OA_CurrenciesID =
                                Convert.ToInt32(Tools.NullValue(owner_bank_accounts.Rows[i]["OA_CurrenciesID"], "0"));
                            ownerBankAccount.Currency = Tools.NullValue(owner_bank_accounts.Rows[i]["Currency"], "");

                            ownerListItem.OwnerBankAccounts.Add(ownerBankAccount);
                        }
                    }
                    // Phones are mapped the same way. Each result list keeps the row order of its
                    // DataTable, not the order of the SequenceNumber values.
                    DataTable owner_phones = owner1.GetDataTableOwnerPhones(0);
                    if (owner_phones.Rows.Count > 0)
                    {
                        for (int i = 0; i < owner_phones.Rows.Count; i++)
                        {
                            OwnerPhone ownerPhone = new();
                            ownerPhone.OA_OwnerPhonesID =
                                Convert.ToInt32(Tools.NullValue(owner_phones.Rows[i]["OA_OwnerPhonesID"], "0"));
                            ownerPhone.Phone = Tools.NullValue(owner_phones.Rows[i]["Phone"], "");
                            ownerPhone.Comment = Tools.NullValue(owner_phones.Rows[i]["Comment"], "");
                            ownerPhone.SequenceNumber =
                                Convert.ToInt32(Tools.NullValue(owner_phones.Rows[i]["SequenceNumber"], "0"));
                            ownerPhone.OA_ParametersID =
                                Convert.ToInt32(Tools.NullValue(owner_phones.Rows[i]["OA_ParametersID"], "0"));
                            ownerListItem.OwnerPhones.Add(ownerPhone);
                        }
                    }
                    // Owner and database are released on every return path. On success the DTO is
                    // converted implicitly to a 200 OK result.
                    owner1.Dispose();
                    Database.CloseDatabase();
                    Database.Dispose();
                    return ownerListItem;
                }
                // Reached only when Connect returns false. No owner object exists yet, so only the
                // database is closed.
                errors = tools.CombineErrors(Database, UserName);
                Database.CloseDatabase();
                Database.Dispose();
                return BadRequest(errors);
            }
            catch (Exception ex1)
            {
                // The exception message is recorded on Database as an error entry, so
                // CombineErrors returns it alongside anything recorded before the throw.
                tools.AddError(Database,-1,ex1.Message,"","","OwnerController", "GetOwner", "JaldaDorWebService", "JaldaDor",OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
                errors = tools.CombineErrors(Database, UserName);
                Database.CloseDatabase();
                Database.Dispose();
                return BadRequest(errors);
            }
        }

        // PUT: api/Owner
        [HttpPut]
        public async Task<IActionResult> PutOwner(OwnerUpdate owner)
        {
            // Applies a partial update: for each scalar field and each child row column, null in
            // the request leaves the stored value and any other value overwrites it. Child rows
            // are matched by ID. An ID of 0 adds a row, an existing ID edits or deletes that row,
            // and an unknown ID ends the request with 400 before Update is called. Returns 200
            // with the owner's ID and IDFieldName when Update succeeds.
            DataBase? Database;
            string UserName = "";
            List<Error>? errors = new();


            // Created outside the try so the shared error exit after the catch can use it.
            Database = new OA_BusinessObject.DataBase();
            Tools tools = new();
            LogOn logon = new();
            try
            {
                if (logon.Connect(owner.Token, ref Database, ref UserName))
                {
                    OA_BusinessObject.Owner owner1 = new();
                    // The current record is loaded first, so fields omitted from the request keep
                    // their stored values when Update writes the object back.
                    if (!owner1.Get(Database, false))
                    {
                        errors = tools.CombineErrors(Database, UserName);
                        owner1.Dispose();
                        Database.CloseDatabase();
                        Database.Dispose();
                        return BadRequest(errors);
                    }

                    if (owner.Address != null)
                        owner1.Address = owner.Address;
                    if (owner.CityName != null)
                        owner1.CityName = owner.CityName;
                    if (owner.Code != null)
                        owner1.Code = owner.Code;
                    if (owner.CountryName != null)
                        owner1.CountryName = owner.CountryName;
                    if (owner.FirstPerson != null)
                        owner1.FirstPerson = owner.FirstPerson;
                    if (owner.Name != null)
                        owner1.Name = owner.Name;
                    // Nullable numeric and VATType values are cast only after the null check.
                    // VATType is cast straight to VATTypeENUM, and the cast accepts any integer,
                    // including values outside the enum's named members.
                    if (owner.OA_CityID != null)
                        owner1.OA_CityID = (int)owner.OA_CityID;
                    if (owner.OA_CountryID != null)
                        owner1.OA_CountryID = (int)owner.OA_CountryID;
                    if (owner.SecondPerson != null)
                        owner1.SecondPerson = owner.SecondPerson;
                    if (owner.VATType != null)
                        owner1.VATType = (VATTypeENUM)owner.VATType;
                    if (owner.Zip != null)
                        owner1.Zip = owner.Zip;

                    // Only an explicit true for ClearOwnerAddresses empties the loaded table with
                    // DataTable.Clear before the entries are applied. After a clear, any entry
                    // with a nonzero ID no longer finds its row and ends the request with the
                    // not-found error. A clearing request therefore has to send only new rows with
                    // ID 0.
                    DataTable owner_addresses = owner1.GetDataTableOwnerAddresses(0);
                    if (owner.ClearOwnerAddresses == true)
                        owner_addresses.Clear();
                    if (owner.OwnerAddresses.Count > 0)
                    {
                        int ix = owner_addresses.Rows.Count - 1;
                        for (int i = 0; i < owner.OwnerAddresses.Count; i++)
                        {
                            // Worked example with three loaded rows: an entry with ID 0 appends a
                            // fourth row and sets ix to 3. Its non-null fields fill that row, and
                            // its other columns keep the values NewRow gives them. An entry with
                            // ID 12 is looked up in the OA_OwnerAddressesID column; if DeleteRow
                            // is true, that row is marked deleted and its remaining fields are
                            // skipped. DeleteRow is consulted only for existing rows, so an ID 0
                            // entry always adds a row.
                            int ID = Tools.GetIntValue(owner.OwnerAddresses[i].OA_OwnerAddressesID.ToString());
                            if (ID == 0)
                            {
                                DataRow owner_address_row = owner_addresses.NewRow();
                                owner_addresses.Rows.Add(owner_address_row);
                                ix = owner_addresses.Rows.Count - 1;
                            }
                            else
                            {
                                // FindInDataTable gives the index of the row holding this ID, or
                                // -1 when no row matches.
                                ix = Tools.FindInDataTable(owner_addresses, "OA_OwnerAddressesID", ID.ToString(), 0, false);
                                if (ix != -1)
                                {
                                    if (Tools.GetBooleanValue(owner.OwnerAddresses[i].DeleteRow.ToString()))
                                    {
                                        owner_addresses.Rows[ix].Delete();
                                        continue;
                                    }
                                }
                                else
                                {
                                    // An unknown ID stops processing at once. Entries applied
                                    // earlier exist only in the in-memory tables, because Update
                                    // is never reached.
                                    tools.AddError(Database, -1, "OA_OwnerAddressesID=" + ID.ToString() + " not found in Addresses list!", "", "", "OwnerController", "PutOwner", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
                                    errors = tools.CombineErrors(Database, UserName);
                                    Database.Dispose();
                                    Database.CloseDatabase();
                                    Database.Dispose();
                                    return BadRequest(errors);
                                }
                            }
                            // Only columns with a non-null request value are written, so an
                            // existing row keeps any column the entry omits.
                            if (owner.OwnerAddresses[i].Address != null)
                                owner_addresses.Rows[ix]["Address"] = owner.OwnerAddresses[i].Address;
                            if (owner.OwnerAddresses[i].Comment != null)
                                owner_addresses.Rows[ix]["Comment"] = owner.OwnerAddresses[i].Comment;
                            if (owner.OwnerAddresses[i].OA_ParametersID != null)
                                owner_addresses.Rows[ix]["OA_ParametersID"] = owner.OwnerAddresses[i].OA_ParametersID;
                            if (owner.OwnerAddresses[i].SequenceNumber != null)
                                owner_addresses.Rows[ix]["SequenceNumber"] = owner.OwnerAddresses[i].SequenceNumber;
                            if (owner.OwnerAddresses[i].City != null)
                                owner_addresses.Rows[ix]["City"] = owner.OwnerAddresses[i].City;
                            if (owner.OwnerAddresses[i].Zip != null)
                                owner_addresses.Rows[ix]["Zip"] = owner.OwnerAddresses[i].Zip;
                            if (owner.OwnerAddresses[i].OA_CityID != null)
                                owner_addresses.Rows[ix]["OA_CityID"] = owner.OwnerAddresses[i].OA_CityID;
                            if (owner.OwnerAddresses[i].OA_CountryID != null)
                                owner_addresses.Rows[ix]["OA_CountryID"] = owner.OwnerAddresses[i].OA_CountryID;
                            if (owner.OwnerAddresses[i].Country != null)
                                owner_addresses.Rows[ix]["Country"] = owner.OwnerAddresses[i].Country;
                        }
                    }

                    // Bank accounts follow the same clear, add, edit and delete rules as
                    // addresses, keyed by OA_OwnerBankAccountsID. Their column names with spaces
                    // must match the DataTable exactly.
                    DataTable owner_bank_accounts = owner1.GetDataTableOwnerBankAccounts(0);
                    if (owner.ClearOwnerBankAccounts == true)
                        owner_bank_accounts.Clear();
                    if (owner.OwnerBankAccounts.Count > 0)
                    {
                        int ix = owner_bank_accounts.Rows.Count - 1;
                        for (int i = 0; i < owner.OwnerBankAccounts.Count; i++)
                        {
                            int ID = Tools.GetIntValue(owner.OwnerBankAccounts[i].OA_OwnerBankAccountsID.ToString());
                            if (ID == 0)
                            {
                                DataRow owner_bank_account_row = owner_bank_accounts.NewRow();
                                owner_bank_accounts.Rows.Add(owner_bank_account_row);
                                ix = owner_bank_accounts.Rows.Count - 1;
                            }
                            else
                            {
                                ix = Tools.FindInDataTable(owner_bank_accounts, "OA_OwnerBankAccountsID", ID.ToString(), 0, false);
                                if (ix != -1)
                                {
                                    if (Tools.GetBooleanValue(owner.OwnerBankAccounts[i].DeleteRow.ToString()))
                                    {
                                        owner_bank_accounts.Rows[ix].Delete();
                                        continue;
                                    }
                                }
                                else
                                {
                                    tools.AddError(Database, -1, "OA_OwnerBankAccountsID=" + ID.ToString() + " not found in bank accounts list!", "", "", "OwnerController", "PutOwner", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
                                    errors = tools.CombineErrors(Database, UserName);
                                    Database.Dispose();
                                    Database.CloseDatabase();
                                    Database.Dispose();
                                    return BadRequest(errors);
                                }
                            }
                            if (owner.OwnerBankAccounts[i].OA_BanksID != null)
                                owner_bank_accounts.Rows[ix]["OA_BanksID"] = owner.OwnerBankAccounts[i].OA_BanksID;
                            if (owner.OwnerBankAccounts[i].Account != null)
                                owner_bank_accounts.Rows[ix]["Account"] = owner.OwnerBankAccounts[i].Account;
                            if (owner.OwnerBankAccounts[i].OA_AccountsID != null)
                                owner_bank_accounts.Rows[ix]["OA_AccountsID"] = owner.OwnerBankAccounts[i].OA_AccountsID;
                            if (owner.OwnerBankAccounts[i].RelatedAccountingAccount != null)
                                owner_bank_accounts.Rows[ix]["Related accounting account"] = owner.OwnerBankAccounts[i].RelatedAccountingAccount;
                            if (owner.OwnerBankAccounts[i].RelatedAccountingName != null)
                                owner_bank_accounts.Rows[ix]["Related accounting name"] = owner.OwnerBankAccounts[i].RelatedAccountingName;
                            if (owner.OwnerBankAccounts[i].BankCode != null)
                                owner_bank_accounts.Rows[ix]["Bank code"] = owner.OwnerBankAccounts[i].BankCode;
                            if (owner.OwnerBankAccounts[i].BankName != null)
                                owner_bank_accounts.Rows[ix]["Bank name"] = owner.OwnerBankAccounts[i].BankName;
                            if (owner.OwnerBankAccounts[i].SequenceNumber != null)
                                owner_bank_accounts.Rows[ix]["SequenceNumber"] = owner.OwnerBankAccounts[i].SequenceNumber;
                            if (owner.OwnerBankAccounts[i].OA_CurrenciesID != null)
                                owner_bank_accounts.Rows[ix]["OA_CurrenciesID"] = owner.OwnerBankAccounts[i].OA_CurrenciesID;
                            if (owner.OwnerBankAccounts[i].Currency != null)
                                owner_bank_accounts.Rows[ix]["Currency"] = owner.OwnerBankAccounts[i].Currency;
                        }
                    }

                    // Phones follow the same rules, keyed by OA_OwnerPhonesID, with four editable
                    // columns.
                    DataTable owner_phones = owner1.GetDataTableOwnerPhones(0);
                    if (owner.ClearOwnerPhones == true)
                        owner_phones.Clear();
                    if (owner.OwnerPhones.Count > 0)
                    {
                        int ix = owner_phones.Rows.Count - 1;
                        for (int i = 0; i < owner.OwnerPhones.Count; i++)
                        {
                            int ID = Tools.GetIntValue(owner.OwnerPhones[i].OA_OwnerPhonesID.ToString());
                            if (ID == 0)
                            {
                                DataRow owner_phone_row = owner_phones.NewRow();
                                owner_phones.Rows.Add(owner_phone_row);
                                ix = owner_phones.Rows.Count - 1;
                            }
                            else
                            {
                                ix = Tools.FindInDataTable(owner_phones, "OA_OwnerPhonesID", ID.ToString(), 0, false);
                                if (ix != -1)
                                {
                                    if (Tools.GetBooleanValue(owner.OwnerPhones[i].DeleteRow.ToString()))
                                    {
                                        owner_phones.Rows[ix].Delete();
                                        continue;
                                    }
                                }
                                else
                                {
                                    tools.AddError(Database, -1, "OA_OwnerPhonesID=" + ID.ToString() + " not found in phones list!", "", "", "OwnerController", "PutOwner", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
                                    errors = tools.CombineErrors(Database, UserName);
                                    Database.Dispose();
                                    Database.CloseDatabase();
                                    Database.Dispose();
                                    return BadRequest(errors);
                                }
                            }
                            if (owner.OwnerPhones[i].Phone != null)
                                owner_phones.Rows[ix]["Phone"] = owner.OwnerPhones[i].Phone;
                            if (owner.OwnerPhones[i].Comment != null)
                                owner_phones.Rows[ix]["Comment"] = owner.OwnerPhones[i].Comment;
                            if (owner.OwnerPhones[i].SequenceNumber != null)
                                owner_phones.Rows[ix]["SequenceNumber"] = owner.OwnerPhones[i].SequenceNumber;
                            if (owner.OwnerPhones[i].OA_ParametersID != null)
                                owner_phones.Rows[ix]["OA_ParametersID"] = owner.OwnerPhones[i].OA_ParametersID;
                        }
                    }

                    // AcceptChanges commits the in-memory edits of all three tables before Update.
                    // Rows marked with Delete are removed from the table, and every remaining row,
                    // including added ones, becomes Unchanged.
                    owner_addresses.AcceptChanges();
                    owner_bank_accounts.AcceptChanges();
                    owner_phones.AcceptChanges();

                    // Update saves the owner object. A false result skips the success branch and
                    // falls through to the shared error exit after the catch.
                    bool status = owner1.Update();
                    if (status)
                    {
                        // ReturnID carries the saved record's ID and the name of its key field.
                        ReturnID returnID = new ReturnID
                                        {
                                            ID = owner1.ID,IDFieldName=owner1.IDFieldName
                                        };
                        owner1.Dispose();
                        Database.CloseDatabase();
                        Database.Dispose();
                        return Ok(returnID);
                    }
                    // After a failed Update only the owner object is released here; the database
                    // is closed at the shared exit below.
                    owner1.Dispose();
                }
            }
            catch (Exception ex1)
            {
                // The exception message is recorded on Database, so the shared exit below reports
                // it with any earlier errors.
                tools.AddError(Database, -1, ex1.Message, "", "", "OwnersController", "PutOwner", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }
            // Shared error exit, reached after a failed logon, a failed Update or any exception.
            // It returns 400 with all errors recorded on Database for UserName.
            errors = tools.CombineErrors(Database, UserName);
            Database.CloseDatabase();
            Database.Dispose();
            return BadRequest(errors);
        }
    }
}
