/*
 * Creates, updates and deletes one debitor/creditor record through HTTP POST, PUT and DELETE on a
 * single route. Each action builds a DataBase and passes it by ref to LogOn.Connect with the
 * request token, then drives an OA_BusinessObject.DebitorCreditor. For POST and PUT, request
 * fields that are non-null are copied onto the object and its four child tables (addresses, bank
 * accounts, legal identifiers, phones) are edited. The action then calls Update, or Delete for
 * DELETE. On a true result it returns Ok with the record's ID and ID field name, after disposing
 * the object and closing the database. A failed Connect, a false result or a caught exception
 * falls through to a shared tail that turns the errors recorded through Tools.CombineErrors into a
 * BadRequest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token strips the Controller suffix, so the route is api/DebitorCreditor.
    /// ApiController makes ASP.NET Core infer the body as the source for the complex parameter of
    /// each action. It also answers 400 on its own when model validation fails, before the action
    /// body runs.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Microsoft.AspNetCore.Mvc.ApiExplorerSettings(GroupName = "Related tables")]
    public class DebitorCreditorController : ControllerBase
    {
        private readonly ILogger<DebitorCreditorController> _logger;
        /// <summary>
        /// The logger comes from dependency injection, one instance per controller, and the
        /// controller is created per request.
        /// </summary>
        public DebitorCreditorController(ILogger<DebitorCreditorController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The path is Connect, then AddNew, then the scalar fields, then the rows appended to each
        /// child table, then Update. Only the true branch of Update returns 200. Every other
        /// outcome ends in the BadRequest tail at the bottom of the method.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostDebitorCreditor(DebitorCreditorAdd debitorCreditor)
        {
            // The DataBase is created before the try so that the catch block and the failure tail
            // can still record errors against it and close it, even when Connect fails.
            DataBase dataBase;
            string ipAddress = "";
            string serialNumberCPU = "";
            string returnValue = "";
            int pID = 0;
            int itemRow;
            DateTime lastCheckDB = DateTime.MinValue;

            List<Error> errors = new List<Error>();

            dataBase = new DataBase();

            // This one Tools instance records the exception in the catch and later combines the
            // errors, so both steps work from the same DataBase.
            Tools AddError = new Tools();
            LogOn LogOn = new LogOn();

            try
            {
                // Connect gets dataBase and serialNumberCPU by ref, so it may replace the
                // connection object and fill in the serial that CombineErrors uses later. A false
                // result skips all record work and goes straight to the error tail.
                if(LogOn.Connect(debitorCreditor.Token, ref dataBase, ref serialNumberCPU))
                {
                    DataRow dr;

                    OA_BusinessObject.DebitorCreditor bo = new OA_BusinessObject.DebitorCreditor();

                    // AddNew runs first on this connection. Every setter below and the four
                    // child-table getters then work on the object as AddNew has prepared it.
                    bo.AddNew(dataBase);

                    // Each field is copied only when the request value is non-null. A property
                    // left out of the JSON keeps whatever value AddNew gave the object, and a null
                    // can never be used to blank a field.
                    if (debitorCreditor.Address != null)
                    {
                        bo.Address = debitorCreditor.Address;
                    }
                    if (debitorCreditor.BirthDay != null)
                    {
                        // Nullable values are cast to their plain types only inside the null
                        // check, so the cast cannot throw InvalidOperationException for a missing
                        // value.
                        bo.BirthDay = (DateTime)debitorCreditor.BirthDay;
                    }
                    if (debitorCreditor.CityName != null)
                    {
                        bo.CityName = debitorCreditor.CityName;
                    }
                    if (debitorCreditor.ClockNumber != null)
                    {
                        bo.ClockNumber = debitorCreditor.ClockNumber;
                    }
                    if (debitorCreditor.Code != null)
                    {
                        bo.Code = debitorCreditor.Code;
                    }
                    if (debitorCreditor.Comment != null)
                    {
                        bo.Comment = debitorCreditor.Comment;
                    }
                    if (debitorCreditor.CountryName != null)
                    {
                        bo.CountryName = debitorCreditor.CountryName;
                    }
                    if (debitorCreditor.DebitorCreditorGroup != null)
                    {
                        bo.DebitorCreditorGroup = debitorCreditor.DebitorCreditorGroup;
                    }
                    if (debitorCreditor.FirstPerson != null)
                    {
                        bo.FirstPerson = debitorCreditor.FirstPerson;
                    }
                    if (debitorCreditor.IsForeigner != null)
                    {
                        bo.IsForeigner = (bool)debitorCreditor.IsForeigner;
                    }
                    if (debitorCreditor.IsPerson != null)
                    {
                        bo.IsPerson = (bool)debitorCreditor.IsPerson;
                    }
                    if (debitorCreditor.Name != null)
                    {
                        bo.Name = debitorCreditor.Name;
                    }
                    if (debitorCreditor.OA_CityID != null)
                    {
                        bo.OA_CityID = (int)debitorCreditor.OA_CityID;
                    }
                    if (debitorCreditor.OA_CountryID != null)
                    {
                        bo.OA_CountryID = (int)debitorCreditor.OA_CountryID;
                    }
                    if (debitorCreditor.OA_DebitorCreditorGroupID != null)
                    {
                        bo.OA_DebitorCreditorGroupID = (int)debitorCreditor.OA_DebitorCreditorGroupID;
                    }
                    if (debitorCreditor.OA_SalePriceTypesID != null)
                    {
                        bo.OA_SalePriceTypesID = (int)debitorCreditor.OA_SalePriceTypesID;
                    }
                    if (debitorCreditor.SalePriceType != null)
                    {
                        bo.SalePriceType = debitorCreditor.SalePriceType;
                    }
                    if (debitorCreditor.SecondPerson != null)
                    {
                        bo.SecondPerson = debitorCreditor.SecondPerson;
                    }
                    if (debitorCreditor.SWIFT_Code != null)
                    {
                        bo.SWIFT_Code = debitorCreditor.SWIFT_Code;
                    }
                    if (debitorCreditor.TreasuryCode != null)
                    {
                        bo.TreasuryCode = debitorCreditor.TreasuryCode;
                    }
                    if (debitorCreditor.VATType != null)
                    {
                        // A cast to an enum type does not check that the value names a defined
                        // VATTypeENUM member. Any value the binder accepts is passed to the object
                        // unchanged.
                        bo.VATType = (VATTypeENUM)debitorCreditor.VATType;
                    }
                    if (debitorCreditor.Zip != null)
                    {
                        bo.Zip = debitorCreditor.Zip;
                    }

                    // The rows below are written straight into the tables these four getters
                    // return. None of the tables is handed back to bo before Update.
                    DataTable AddressesDatatable = bo.GetDataTableDebitorCreditorAddresses();
                    DataTable BankAccountsDatatable = bo.GetDataTableDebitorCreditorBankAccounts();
                    DataTable LegalIdentifiersDatatable = bo.GetDataTableDebitorCreditorLegalIdentifiers();
                    DataTable PhonesDatatable = bo.GetDataTableDebitorCreditorPhones();

                    // The Count checks dereference each list. A request with one of the four lists
                    // missing, rather than empty, throws NullReferenceException here, and the
                    // catch turns that into a 400.
                    if (debitorCreditor.DebitorCreditorAddresses.Count > 0)
                    {
                        for (int i = 0; i < debitorCreditor.DebitorCreditorAddresses.Count; i++)
                        {
                            // NewRow builds a row with the table's schema and column defaults, and
                            // Rows.Add attaches it at the end. itemRow is therefore the last
                            // index: with 2 rows already present, the new row is at index 2 and
                            // itemRow is 2.
                            dr = AddressesDatatable.NewRow();
                            AddressesDatatable.Rows.Add(dr);
                            itemRow = AddressesDatatable.Rows.Count - 1;

                            // The column names must match the table schema exactly. The DataRow
                            // string indexer throws ArgumentException for an unknown name, which
                            // would abort the whole request through the catch.
                            if (debitorCreditor.DebitorCreditorAddresses[i].Address != null)
                            {
                                AddressesDatatable.Rows[itemRow]["Address"] = debitorCreditor.DebitorCreditorAddresses[i].Address;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].Comment != null)
                            {
                                AddressesDatatable.Rows[itemRow]["Comment"] = debitorCreditor.DebitorCreditorAddresses[i].Comment;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].City != null)
                            {
                                AddressesDatatable.Rows[itemRow]["City"] = debitorCreditor.DebitorCreditorAddresses[i].City;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].Zip != null)
                            {
                                AddressesDatatable.Rows[itemRow]["Zip"] = debitorCreditor.DebitorCreditorAddresses[i].Zip;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].OA_CityID != null)
                            {
                                // Nullable IDs are stored boxed through the object indexer. The
                                // column's DataType decides whether the value is accepted or a
                                // conversion exception is raised.
                                AddressesDatatable.Rows[itemRow]["OA_CityID"] = debitorCreditor.DebitorCreditorAddresses[i].OA_CityID;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].Country != null)
                            {
                                AddressesDatatable.Rows[itemRow]["Country"] = debitorCreditor.DebitorCreditorAddresses[i].Country;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].OA_CountryID != null)
                            {
                                AddressesDatatable.Rows[itemRow]["OA_CountryID"] = debitorCreditor.DebitorCreditorAddresses[i].OA_CountryID;
                            }
                        }
                        // AcceptChanges commits every row in the table, so the rows just added
                        // change from RowState Added to Unchanged, and their current values become
                        // their original values.
                        AddressesDatatable.AcceptChanges();
                    }
                    // Bank accounts follow the same append-only pattern as addresses. Each request
                    // item becomes one new row, with only its non-null fields set.
                    if (debitorCreditor.DebitorCreditorBankAccounts.Count > 0)
                    {
                        for (int i = 0; i < debitorCreditor.DebitorCreditorBankAccounts.Count; i++)
                        {
                            dr = BankAccountsDatatable.NewRow();
                            BankAccountsDatatable.Rows.Add(dr);
                            itemRow = BankAccountsDatatable.Rows.Count - 1;

                            if (debitorCreditor.DebitorCreditorBankAccounts[i].OA_BanksID != null)
                            {
                                BankAccountsDatatable.Rows[itemRow]["OA_BanksID"] = debitorCreditor.DebitorCreditorBankAccounts[i].OA_BanksID;
                            }
                            if (debitorCreditor.DebitorCreditorBankAccounts[i].Account != null)
                            {
                                BankAccountsDatatable.Rows[itemRow]["Account"] = debitorCreditor.DebitorCreditorBankAccounts[i].Account;
                            }
                            if (debitorCreditor.DebitorCreditorBankAccounts[i].BankCode != null)
                            {
                                // The column name contains a space, Bank code, and is looked up by
                                // that exact string.
                                BankAccountsDatatable.Rows[itemRow]["Bank code"] = debitorCreditor.DebitorCreditorBankAccounts[i].BankCode;
                            }
                            if (debitorCreditor.DebitorCreditorBankAccounts[i].Comment != null)
                            {
                                BankAccountsDatatable.Rows[itemRow]["Comment"] = debitorCreditor.DebitorCreditorBankAccounts[i].Comment;
                            }
                        }
                        BankAccountsDatatable.AcceptChanges();
                    }
                    // Legal identifiers are appended in the same way: one new row per request
                    // item.
                    if (debitorCreditor.DebitorCreditorLegalIdentifiers.Count > 0)
                    {
                        for (int i = 0; i < debitorCreditor.DebitorCreditorLegalIdentifiers.Count; i++)
                        {
                            dr = LegalIdentifiersDatatable.NewRow();
                            LegalIdentifiersDatatable.Rows.Add(dr);
                            itemRow = LegalIdentifiersDatatable.Rows.Count - 1;

                            if (debitorCreditor.DebitorCreditorLegalIdentifiers[i].Number != null)
                            {
                                LegalIdentifiersDatatable.Rows[itemRow]["Number"] = debitorCreditor.DebitorCreditorLegalIdentifiers[i].Number;
                            }
                            if (debitorCreditor.DebitorCreditorLegalIdentifiers[i].Date != null)
                            {
                                // Date goes into the row boxed, as the DTO holds it. A null Date
                                // leaves the column at its default instead of storing DBNull
                                // explicitly.
                                LegalIdentifiersDatatable.Rows[itemRow]["Date"] = debitorCreditor.DebitorCreditorLegalIdentifiers[i].Date;
                            }
                            if (debitorCreditor.DebitorCreditorLegalIdentifiers[i].IssuedBy != null)
                            {
                                // Issued by is another column name containing a space.
                                LegalIdentifiersDatatable.Rows[itemRow]["Issued by"] = debitorCreditor.DebitorCreditorLegalIdentifiers[i].IssuedBy;
                            }
                            if (debitorCreditor.DebitorCreditorLegalIdentifiers[i].Comment != null)
                            {
                                LegalIdentifiersDatatable.Rows[itemRow]["Comment"] = debitorCreditor.DebitorCreditorLegalIdentifiers[i].Comment;
                            }
                        }
                        LegalIdentifiersDatatable.AcceptChanges();
                    }
                    // Phones are appended last, one row per request item, with Phone and Comment
                    // copied when they are non-null.
                    if (debitorCreditor.DebitorCreditorPhones.Count > 0)
                    {
                        for (int i = 0; i < debitorCreditor.DebitorCreditorPhones.Count; i++)
                        {
                            dr = PhonesDatatable.NewRow();
                            PhonesDatatable.Rows.Add(dr);
                            itemRow = PhonesDatatable.Rows.Count - 1;

                            if (debitorCreditor.DebitorCreditorPhones[i].Phone != null)
                            {
                                PhonesDatatable.Rows[itemRow]["Phone"] = debitorCreditor.DebitorCreditorPhones[i].Phone;
                            }
                            if (debitorCreditor.DebitorCreditorPhones[i].Comment != null)
                            {
                                PhonesDatatable.Rows[itemRow]["Comment"] = debitorCreditor.DebitorCreditorPhones[i].Comment;
                            }
                        }
                        PhonesDatatable.AcceptChanges();
                    }

                    // The outcome of the request depends only on this boolean. True builds the
                    // ReturnID response; false disposes bo and falls to the tail, where
                    // CombineErrors gathers whatever was recorded against dataBase.
                    bool ret = bo.Update();
                    if (ret)
                    {
                        ReturnID returnID = new ReturnID();
                        // ID and IDFieldName are read before bo is disposed, because bo is not
                        // touched after the Dispose call.
                        returnID.ID = bo.ID;
                        returnID.IDFieldName = bo.IDFieldName;

                        bo.Dispose();
                        // The database is closed before it is disposed, in the same order as in
                        // every other success and failure path of the class.
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return Ok(returnID);
                    }
                    else
                    {
                        // Only bo is released here. The database stays open because the tail below
                        // still passes it to CombineErrors, and the tail then closes it.
                        bo.Dispose();
                    }
                }
            }
            catch (Exception Ex)
            {
                // Only Ex.Message is recorded, together with the controller and action names, so
                // the stack trace is not kept. The recorded error later comes back through
                // CombineErrors with the rest.
                AddError.AddError(dataBase, -1, Ex.Message, "", "", "DebitorCreditorsController", "PostDebitorCreditor", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // This tail is reached after a false Connect, a false Update or an exception.
            // serialNumberCPU is still empty when Connect did not set it.
            errors = AddError.CombineErrors(dataBase, serialNumberCPU);
            dataBase.CloseDatabase();
            dataBase.Dispose();
            // BadRequest serializes the combined error list as the 400 response body.
            return BadRequest(errors);
        }

        /// <summary>
        /// PUT loads an existing record by OA_DebitorCreditorID and applies the non-null fields. It
        /// can then empty any child table. Finally it merges each request list row by row: ID 0
        /// adds a row, a found ID edits or deletes it, and an unknown ID aborts with 400 before
        /// Update.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutDebitorCreditor(DebitorCreditorUpdate debitorCreditor)
        {
            DataBase dataBase;
            string ipAddress = "";
            string serialNumberCPU = "";
            string returnValue = "";
            DateTime lastCheckDB = DateTime.MinValue;
            List<Error> errors = new List<Error>();

            dataBase = new DataBase();

            Tools AddError = new Tools();
            LogOn LogOn = new LogOn();

            try
            {
                if (LogOn.Connect(debitorCreditor.Token, ref dataBase, ref serialNumberCPU))
                {
                    OA_BusinessObject.DebitorCreditor bo = new OA_BusinessObject.DebitorCreditor();

                    // GetByID loads the record into bo on this connection. When it returns false,
                    // the method builds its 400 here and releases bo and the database itself,
                    // because it returns before reaching the shared tail.
                    if (!bo.GetByID(debitorCreditor.OA_DebitorCreditorID, dataBase, false))
                    {
                        errors = AddError.CombineErrors(dataBase, serialNumberCPU);

                        bo.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return BadRequest(errors);
                    }

                    // The same rule as POST applies: a field omitted from the request keeps the
                    // value just loaded by GetByID.
                    if (debitorCreditor.Address != null)
                    {
                        bo.Address = debitorCreditor.Address;
                    }
                    if (debitorCreditor.BirthDay != null)
                    {
                        bo.BirthDay = (DateTime)debitorCreditor.BirthDay;
                    }
                    if (debitorCreditor.CityName != null)
                    {
                        bo.CityName = debitorCreditor.CityName;
                    }
                    if (debitorCreditor.ClockNumber != null)
                    {
                        bo.ClockNumber = debitorCreditor.ClockNumber;
                    }
                    if (debitorCreditor.Code != null)
                    {
                        bo.Code = debitorCreditor.Code;
                    }
                    if (debitorCreditor.Comment != null)
                    {
                        bo.Comment = debitorCreditor.Comment;
                    }
                    if (debitorCreditor.CountryName != null)
                    {
                        bo.CountryName = debitorCreditor.CountryName;
                    }
                    if (debitorCreditor.DebitorCreditorGroup != null)
                    {
                        bo.DebitorCreditorGroup = debitorCreditor.DebitorCreditorGroup;
                    }
                    if (debitorCreditor.FirstPerson != null)
                    {
                        bo.FirstPerson = debitorCreditor.FirstPerson;
                    }
                    if (debitorCreditor.IsForeigner != null)
                    {
                        bo.IsForeigner = (bool)debitorCreditor.IsForeigner;
                    }
                    if (debitorCreditor.IsPerson != null)
                    {
                        bo.IsPerson = (bool)debitorCreditor.IsPerson;
                    }
                    if (debitorCreditor.Name != null)
                    {
                        bo.Name = debitorCreditor.Name;
                    }
                    if (debitorCreditor.OA_CityID != null)
                    {
                        bo.OA_CityID = (int)debitorCreditor.OA_CityID;
                    }
                    if (debitorCreditor.OA_CountryID != null)
                    {
                        bo.OA_CountryID = (int)debitorCreditor.OA_CountryID;
                    }
                    if (debitorCreditor.OA_DebitorCreditorGroupID != null)
                    {
                        bo.OA_DebitorCreditorGroupID = (int)debitorCreditor.OA_DebitorCreditorGroupID;
                    }
                    if (debitorCreditor.OA_SalePriceTypesID != null)
                    {
                        bo.OA_SalePriceTypesID = (int)debitorCreditor.OA_SalePriceTypesID;
                    }
                    if (debitorCreditor.SalePriceType != null)
                    {
                        bo.SalePriceType = debitorCreditor.SalePriceType;
                    }
                    if (debitorCreditor.SecondPerson != null)
                    {
                        bo.SecondPerson = debitorCreditor.SecondPerson;
                    }
                    if (debitorCreditor.SWIFT_Code != null)
                    {
                        bo.SWIFT_Code = debitorCreditor.SWIFT_Code;
                    }
                    if (debitorCreditor.TreasuryCode != null)
                    {
                        bo.TreasuryCode = debitorCreditor.TreasuryCode;
                    }
                    if (debitorCreditor.VATType != null)
                    {
                        bo.VATType = (VATTypeENUM)debitorCreditor.VATType;
                    }
                    if (debitorCreditor.Zip != null)
                    {
                        bo.Zip = debitorCreditor.Zip;
                    }

                    DataTable AddressesDatatable = bo.GetDataTableDebitorCreditorAddresses();
                    DataTable BankAccountsDatatable = bo.GetDataTableDebitorCreditorBankAccounts();
                    DataTable LegalIdentifiersDatatable = bo.GetDataTableDebitorCreditorLegalIdentifiers();
                    DataTable PhonesDatatable = bo.GetDataTableDebitorCreditorPhones();

                    // Clear removes every row outright rather than marking rows Deleted. After it,
                    // the request list is the whole content of that table, and a nonzero ID in the
                    // list has no row left to match. The == true comparison also accepts a bool?
                    // flag, treating null as false.
                    if (debitorCreditor.ClearDebitorCreditorAddresses == true)
                    {
                        AddressesDatatable.Clear();
                    }
                    if (debitorCreditor.ClearDebitorCreditorBankAccounts == true)
                    {
                        BankAccountsDatatable.Clear();
                    }
                    if (debitorCreditor.ClearDebitorCreditorLegalIdentifiers == true)
                    {
                        LegalIdentifiersDatatable.Clear();
                    }
                    if (debitorCreditor.ClearDebitorCreditorPhones == true)
                    {
                        PhonesDatatable.Clear();
                    }
                    // Each request item is either a new row or a reference to an existing row by
                    // its key column. Items are handled in request order, so an item can edit a
                    // row that an earlier item added only if it refers to it by ID, and rows added
                    // in this request have no ID yet.
                    if (debitorCreditor.DebitorCreditorAddresses.Count > 0)
                    {
                        DataRow dr;
                        // This starting value is overwritten on every pass before it is read,
                        // either by the new-row index or by the lookup result.
                        int ItemRow = AddressesDatatable.Rows.Count - 1;
                        int i;

                        for (i = 0; i < debitorCreditor.DebitorCreditorAddresses.Count; i++)
                        {

                            // The request ID is converted through ToString and Tools.GetIntValue.
                            // A result of 0 means a new row should be appended, and any other
                            // value is searched for in the key column.
                            int ID = Tools.GetIntValue(debitorCreditor.DebitorCreditorAddresses[i].OA_DebitorCreditorAddressesID.ToString());
                            if (ID == 0)
                            {
                                dr = AddressesDatatable.NewRow();
                                AddressesDatatable.Rows.Add(dr);
                                ItemRow = AddressesDatatable.Rows.Count - 1;
                            }
                            else
                            {
                                // The code treats a FindInDataTable result of -1 as not found. Any
                                // other result is used directly as an index into Rows.
                                ItemRow = Tools.FindInDataTable(AddressesDatatable, "OA_DebitorCreditorAddressesID", ID.ToString(), 0, false);
                                if (ItemRow == -1)
                                {
                                    // An unknown ID stops the whole request before Update. None of
                                    // the changes already applied to bo or to the tables in this
                                    // request are written, and the error text names both the
                                    // missing child ID and the parent ID.
                                    AddError.AddError(dataBase, -1, "OA_DebitorCreditorAddressesID=" + ID.ToString() + " not found in addresses list!  Debitor/Creditor (OA_DebitorCreditorID=" + debitorCreditor.OA_DebitorCreditorID.ToString() + ").", "", "", "DebitorCreditorController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    errors = AddError.CombineErrors(dataBase, serialNumberCPU);
                                    dataBase.Dispose();
                                    dataBase.CloseDatabase();
                                    dataBase.Dispose();

                                    return BadRequest(errors);
                                }

                                // The delete flag is checked only for existing rows. An item with
                                // ID 0 and DeleteRow set is still appended as a new row with its
                                // fields copied.
                                if (Tools.GetBooleanValue(debitorCreditor.DebitorCreditorAddresses[i].DeleteRow.ToString()) == true)
                                {
                                    // Delete marks a loaded row as Deleted but leaves it in Rows
                                    // until AcceptChanges, so row indexes found for later items
                                    // stay valid. If the row's state is Added, Delete removes it
                                    // at once instead. continue skips the field copies for this
                                    // item.
                                    AddressesDatatable.Rows[ItemRow].Delete();
                                    continue;
                                }
                            }
                            // The field copies below apply to both freshly appended rows and found
                            // rows. A found row changes only in the columns whose request values
                            // are non-null.
                            if (debitorCreditor.DebitorCreditorAddresses[i].Comment != null)
                            {
                                AddressesDatatable.Rows[ItemRow]["Comment"] = debitorCreditor.DebitorCreditorAddresses[i].Comment;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].Zip != null)
                            {
                                AddressesDatatable.Rows[ItemRow]["Zip"] = debitorCreditor.DebitorCreditorAddresses[i].Zip;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].Address != null)
                            {
                                AddressesDatatable.Rows[ItemRow]["Address"] = debitorCreditor.DebitorCreditorAddresses[i].Address;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].City != null)
                            {
                                AddressesDatatable.Rows[ItemRow]["City"] = debitorCreditor.DebitorCreditorAddresses[i].City;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].OA_CityID != null)
                            {
                                AddressesDatatable.Rows[ItemRow]["OA_CityID"] = debitorCreditor.DebitorCreditorAddresses[i].OA_CityID;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].Country != null)
                            {
                                AddressesDatatable.Rows[ItemRow]["Country"] = debitorCreditor.DebitorCreditorAddresses[i].Country;
                            }
                            if (debitorCreditor.DebitorCreditorAddresses[i].OA_CountryID != null)
                            {
                                AddressesDatatable.Rows[ItemRow]["OA_CountryID"] = debitorCreditor.DebitorCreditorAddresses[i].OA_CountryID;
                            }
                        }
                        // AcceptChanges commits the whole merge. Rows marked Deleted are removed
                        // from the table, and added and edited rows become Unchanged with their
                        // current values as original values.
                        AddressesDatatable.AcceptChanges();
                    }

                    // Bank accounts use the same merge as addresses, keyed on
                    // OA_DebitorCreditorBankAccountsID: 0 adds a row, a found ID edits or deletes
                    // it, and a missing ID returns 400.
                    if (debitorCreditor.DebitorCreditorBankAccounts.Count > 0)
                    {
                        DataRow dr;
                        int ItemRow = BankAccountsDatatable.Rows.Count - 1;
                        int i;

                        for (i = 0; i < debitorCreditor.DebitorCreditorBankAccounts.Count; i++)
                        {

                            int ID = Tools.GetIntValue(debitorCreditor.DebitorCreditorBankAccounts[i].OA_DebitorCreditorBankAccountsID.ToString());
                            if (ID == 0)
                            {
                                dr = BankAccountsDatatable.NewRow();
                                BankAccountsDatatable.Rows.Add(dr);
                                ItemRow = BankAccountsDatatable.Rows.Count - 1;
                            }
                            else
                            {
                                ItemRow = Tools.FindInDataTable(BankAccountsDatatable, "OA_DebitorCreditorBankAccountsID", ID.ToString(), 0, false);
                                if (ItemRow == -1)
                                {
                                    AddError.AddError(dataBase, -1, "OA_DebitorCreditorBankAccountsID=" + ID.ToString() + " not found in Bank accounts list! Debitor/Creditor (OA_DebitorCreditorID=" + debitorCreditor.OA_DebitorCreditorID.ToString() + ").", "", "", "debitorCreditorController", "PutdebitorCreditor", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    errors = AddError.CombineErrors(dataBase, serialNumberCPU);
                                    dataBase.Dispose();
                                    dataBase.CloseDatabase();
                                    dataBase.Dispose();

                                    return BadRequest(errors);
                                }
                                // As with addresses, DeleteRow counts only when the ID matched an
                                // existing row.
                                if (Tools.GetBooleanValue(debitorCreditor.DebitorCreditorBankAccounts[i].DeleteRow.ToString()) == true)
                                {
                                    BankAccountsDatatable.Rows[ItemRow].Delete();
                                    continue;
                                }
                            }


                            if (debitorCreditor.DebitorCreditorBankAccounts[i].OA_BanksID != null)
                            {
                                BankAccountsDatatable.Rows[ItemRow]["OA_BanksID"] = debitorCreditor.DebitorCreditorBankAccounts[i].OA_BanksID;
                            }
                            if (debitorCreditor.DebitorCreditorBankAccounts[i].Account != null)
                            {
                                BankAccountsDatatable.Rows[ItemRow]["Account"] = debitorCreditor.DebitorCreditorBankAccounts[i].Account;
                            }
                            if (debitorCreditor.DebitorCreditorBankAccounts[i].BankCode != null)
                            {
                                // Both Bank code and Bank name contain a space and must match the
                                // schema exactly, or the indexer throws and the catch returns 400.
                                BankAccountsDatatable.Rows[ItemRow]["Bank code"] = debitorCreditor.DebitorCreditorBankAccounts[i].BankCode;
                            }
                            if (debitorCreditor.DebitorCreditorBankAccounts[i].BankName != null)
                            {
                                BankAccountsDatatable.Rows[ItemRow]["Bank name"] = debitorCreditor.DebitorCreditorBankAccounts[i].BankName;
                            }
                            if (debitorCreditor.DebitorCreditorBankAccounts[i].Comment != null)
                            {
                                BankAccountsDatatable.Rows[ItemRow]["Comment"] = debitorCreditor.DebitorCreditorBankAccounts[i].Comment;
                            }
                        }
                        BankAccountsDatatable.AcceptChanges();
                    }
                    // Legal identifiers are merged on OA_LegalIdentifiersID with the same add,
                    // edit, delete and not-found rules.
                    if (debitorCreditor.DebitorCreditorLegalIdentifiers.Count > 0)
                    {
                        DataRow dr;
                        int ItemRow = LegalIdentifiersDatatable.Rows.Count - 1;
                        int i;

                        for (i = 0; i < debitorCreditor.DebitorCreditorLegalIdentifiers.Count; i++)
                        {

                            int ID = Tools.GetIntValue(debitorCreditor.DebitorCreditorLegalIdentifiers[i].OA_LegalIdentifiersID.ToString());
                            if (ID == 0)
                            {
                                dr = LegalIdentifiersDatatable.NewRow();
                                LegalIdentifiersDatatable.Rows.Add(dr);
                                ItemRow = LegalIdentifiersDatatable.Rows.Count - 1;
                            }
                            else
                            {
                                ItemRow = Tools.FindInDataTable(LegalIdentifiersDatatable, "OA_LegalIdentifiersID", ID.ToString(), 0, false);
                                if (ItemRow == -1)
                                {
                                    AddError.AddError(dataBase, -1, "OA_LegalIdentifiersID=" + ID.ToString() + " not found in legal identifier list! Debitor/Creditor (OA_DebitorCreditorID=" + debitorCreditor.OA_DebitorCreditorID.ToString() + ").", "", "", "debitorCreditorController", "PutdebitorCreditor", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    errors = AddError.CombineErrors(dataBase, serialNumberCPU);
                                    dataBase.Dispose();
                                    dataBase.CloseDatabase();
                                    dataBase.Dispose();

                                    return BadRequest(errors);
                                }
                                if (Tools.GetBooleanValue(debitorCreditor.DebitorCreditorLegalIdentifiers[i].DeleteRow.ToString()) == true)
                                {
                                    LegalIdentifiersDatatable.Rows[ItemRow].Delete();
                                    continue;
                                }
                            }

                            if (debitorCreditor.DebitorCreditorLegalIdentifiers[i].Number != null)
                            {
                                LegalIdentifiersDatatable.Rows[ItemRow]["Number"] = debitorCreditor.DebitorCreditorLegalIdentifiers[i].Number;
                            }
                            if (debitorCreditor.DebitorCreditorLegalIdentifiers[i].Date != null)
                            {
                                // Date is stored boxed from the request. Its column type decides
                                // whether the value is accepted.
                                LegalIdentifiersDatatable.Rows[ItemRow]["Date"] = debitorCreditor.DebitorCreditorLegalIdentifiers[i].Date;
                            }
                            if (debitorCreditor.DebitorCreditorLegalIdentifiers[i].IssuedBy != null)
                            {
                                LegalIdentifiersDatatable.Rows[ItemRow]["Issued by"] = debitorCreditor.DebitorCreditorLegalIdentifiers[i].IssuedBy;
                            }
                            if (debitorCreditor.DebitorCreditorLegalIdentifiers[i].Comment != null)
                            {
                                LegalIdentifiersDatatable.Rows[ItemRow]["Comment"] = debitorCreditor.DebitorCreditorLegalIdentifiers[i].Comment;
                            }

                        }
                        LegalIdentifiersDatatable.AcceptChanges();
                    }
                    // Phones are merged on OA_DebitorCreditorPhonesID with the same rules as the
                    // other three tables.
                    if (debitorCreditor.DebitorCreditorPhones.Count > 0)
                    {
                        DataRow dr;
                        int ItemRow = PhonesDatatable.Rows.Count - 1;
                        int i;

                        for (i = 0; i < debitorCreditor.DebitorCreditorPhones.Count; i++)
                        {

                            int ID = Tools.GetIntValue(debitorCreditor.DebitorCreditorPhones[i].OA_DebitorCreditorPhonesID.ToString());
                            if (ID == 0)
                            {
                                dr = PhonesDatatable.NewRow();
                                PhonesDatatable.Rows.Add(dr);
                                ItemRow = PhonesDatatable.Rows.Count - 1;
                            }
                            else
                            {
                                ItemRow = Tools.FindInDataTable(PhonesDatatable, "OA_DebitorCreditorPhonesID", ID.ToString(), 0, false);
                                if (ItemRow == -1)
                                {
                                    AddError.AddError(dataBase, -1, "OA_DebitorCreditorPhonesID=" + ID.ToString() + " not found in phone list! Debitor/Creditor (OA_DebitorCreditorID=" + debitorCreditor.OA_DebitorCreditorID.ToString() + ").", "", "", "debitorCreditorController", "PutdebitorCreditor", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    errors = AddError.CombineErrors(dataBase, serialNumberCPU);
                                    dataBase.Dispose();
                                    dataBase.CloseDatabase();
                                    dataBase.Dispose();

                                    return BadRequest(errors);
                                }
                                // When the delete flag is set on a found phone, the row is marked
                                // Deleted and the Phone and Comment copies are skipped.
                                if (Tools.GetBooleanValue(debitorCreditor.DebitorCreditorPhones[i].DeleteRow.ToString()) == true)
                                {
                                    PhonesDatatable.Rows[ItemRow].Delete();
                                    continue;
                                }
                            }

                            if (debitorCreditor.DebitorCreditorPhones[i].Phone != null)
                            {
                                PhonesDatatable.Rows[ItemRow]["Phone"] = debitorCreditor.DebitorCreditorPhones[i].Phone;
                            }
                            if (debitorCreditor.DebitorCreditorPhones[i].Comment != null)
                            {
                                PhonesDatatable.Rows[ItemRow]["Comment"] = debitorCreditor.DebitorCreditorPhones[i].Comment;
                            }
                        }
                        PhonesDatatable.AcceptChanges();
                    }

                    // As in POST, the boolean alone selects between the Ok response carrying the
                    // ID and the shared error tail.
                    bool ret = bo.Update();
                    if (ret)
                    {
                        ReturnID returnID = new ReturnID();
                        returnID.ID = bo.ID;
                        returnID.IDFieldName = bo.IDFieldName;

                        bo.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return Ok(returnID);
                    }
                    else
                    {
                        // Only bo is disposed before falling through. The tail then combines the
                        // errors and closes the database.
                        bo.Dispose();
                    }
                }
            }
            catch (Exception Ex)
            {
                // Exceptions from GetByID, from the column indexers or from Update all end here.
                // They are recorded by message under this action's name.
                AddError.AddError(dataBase, -1, Ex.Message, "", "", "DebitorCreditorsController", "PutDebitorCreditor", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            // This is the same failure tail as in POST: the errors recorded on dataBase are
            // combined with serialNumberCPU, and the connection is closed before the 400 is
            // returned.
            errors = AddError.CombineErrors(dataBase, serialNumberCPU);
            dataBase.CloseDatabase();
            dataBase.Dispose();
            return BadRequest(errors);
        }

        /// <summary>
        /// DELETE takes its DTO from the body, because ApiController infers the body for complex
        /// types on any verb. It calls bo.Delete on a new object without loading the record first.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteDebitorCreditor(DebitorCreditorDelete debitorCreditor)
        {
            DataBase dataBase;
            string ipAddress = "";
            string serialNumberCPU = "";
            string returnValue = "";
            DateTime lastCheckDB = DateTime.MinValue;
            List<Error> errors = new List<Error>();

            dataBase = new DataBase();

            Tools AddError = new Tools();
            LogOn LogOn = new LogOn();

            try
            {
                if (LogOn.Connect(debitorCreditor.Token, ref dataBase, ref serialNumberCPU))
                {
                    bool ret;
                    OA_BusinessObject.DebitorCreditor bo = new OA_BusinessObject.DebitorCreditor();

                    // Delete receives the ID and the connection directly. The third argument is
                    // false, as in PUT's GetByID call.
                    ret = bo.Delete(debitorCreditor.OA_DebitorCreditorID, dataBase, false);

                    if (ret)
                    {
                        ReturnID returnID = new ReturnID();
                        // The values returned here are read from bo after Delete, so they hold
                        // whatever Delete left in the object.
                        returnID.ID = bo.ID;
                        returnID.IDFieldName = bo.IDFieldName;

                        bo.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return Ok(returnID);
                    }
                    else
                    {
                        // On a false Delete, only bo is released, and the database is left for the
                        // tail to use with CombineErrors.
                        bo.Dispose();
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception raised inside Delete or Connect is recorded by message under
                // DeleteDebitorCreditor.
                AddError.AddError(dataBase, -1, Ex.Message, "", "", "DebitorCreditorsController", "DeleteDebitorCreditor", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // The shared tail combines the recorded errors, closes and disposes the database, and
            // returns the list as a 400 body.
            errors = AddError.CombineErrors(dataBase, serialNumberCPU);
            dataBase.CloseDatabase();
            dataBase.Dispose();
            return BadRequest(errors);
        }
    }
}
