/*
 * Creates, updates and deletes an organization record over HTTP, along with its addresses, bank
 * accounts and phones. Each handler follows the same path. It builds a DataBase and authenticates
 * the request token with LogOn.Connect. It then works on an OA_BusinessObject.Organization and
 * closes and disposes the database before returning. POST and PUT copy only the request fields
 * that are not null onto the business object and edit three child DataTables taken from it, and
 * then a single Update call saves the record. Success returns the record's ID and ID field name.
 * Any failure (a false connect, a false save or a caught exception) falls through to a BadRequest
 * with the errors Tools.CombineErrors gathers for the token.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using OA_BusinessObject;
using OAWebAPI;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Routed at api/Organization, with one action for each HTTP verb; all three take the token
    /// inside the request body rather than in a header.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class OrganizationController : ControllerBase
    {
        /// <summary>
        /// Logger handed in by ASP.NET Core dependency injection when the controller is created for
        /// a request.
        /// </summary>
        private readonly ILogger<OrganizationController> _logger;

        public OrganizationController(ILogger<OrganizationController> logger)
        {
            _logger = logger;
        }

        #region ========= [Controlers] POST =========

        // POST: api/Post
        [HttpPost]
        public async Task<ActionResult> PostOrganization(OrganizationAdd organization)
        {
            // The same DataBase instance is used for connecting, reading, saving, logging errors
            // and collecting them, so it must stay open until CombineErrors has run.
            DataBase DB;
            string Query = "";
            string Result = "";
            string Token = "";
            int RecordsAffecteds = 0;
            int i;
            DateTime FirstLoginDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // Created before the try block so that the catch and the shared error exit at the end
            // can always log to and close this instance, even when Connect throws.
            DB = new DataBase();
            Tools tools = new Tools();
            LogOn logon = new LogOn();

            try
            {

                #region ========= Connecting the Database ===============
                // Connect fills DB and Token through ref; on false nothing is written and control
                // drops to the shared error exit, where Token selects which errors are combined.
                if (logon.Connect(organization.Token, ref DB, ref Token))
                #endregion  Connecting the Database
                {
 
                    bool Saved;

                    OA_BusinessObject.Organization Organization = new OA_BusinessObject.Organization();

                    // AddNew binds the object to DB as a new record, so it has to come before the
                    // column assignments below or they would not belong to a new record.
                    Organization.AddNew(DB);
                    #region ============ Columns ============
                    // A null field means "not sent", so a POST that leaves out a field keeps
                    // whatever value AddNew gave it rather than overwriting it with null.
                    if (organization.Address != null)
                    {
                        Organization.Address = organization.Address;
                    }
                    if (organization.CityName != null)
                    {
                        Organization.CityName = organization.CityName;
                    }
                    if (organization.Code != null)
                    {
                        Organization.Code = organization.Code;
                    }
                    if (organization.Comment != null)
                    {
                        Organization.Comment = organization.Comment;
                    }
                    if (organization.CountryName != null)
                    {
                        Organization.CountryName = organization.CountryName;
                    }
                    if (organization.DebitorCreditorGroup != null)
                    {
                        Organization.DebitorCreditorGroup = organization.DebitorCreditorGroup;
                    }
                    if (organization.FirstPerson != null)
                    {
                        Organization.FirstPerson = organization.FirstPerson;
                    }
                    // Nullable request values are unwrapped with .Value only after the null check,
                    // which is what keeps these assignments from throwing.
                    if (organization.IsForeigner != null)
                    {
                        Organization.IsForeigner = organization.IsForeigner.Value;
                    }
                    if (organization.Name != null)
                    {
                        Organization.Name = organization.Name;
                    }
                    if (organization.OA_CityID != null)
                    {
                        Organization.OA_CityID = organization.OA_CityID.Value;
                    }
                    if (organization.OA_CountryID != null)
                    {
                        Organization.OA_CountryID = organization.OA_CountryID.Value;
                    }
                    if (organization.OA_DebitorCreditorGroupID != null)
                    {
                        Organization.OA_DebitorCreditorGroupID = organization.OA_DebitorCreditorGroupID.Value;
                    }
                    if (organization.OA_SalePriceTypesID != null)
                    {
                        Organization.OA_SalePriceTypesID = organization.OA_SalePriceTypesID.Value;
                    }
                    if (organization.SalePriceType != null)
                    {
                        Organization.SalePriceType = organization.SalePriceType;
                    }
                    if (organization.SecondPerson != null)
                    {
                        Organization.SecondPerson = organization.SecondPerson;
                    }
                    if (organization.SWIFT_Code != null)
                    {
                        Organization.SWIFT_Code = organization.SWIFT_Code;
                    }
                    if (organization.TreasuryCode != null)
                    {
                        Organization.TreasuryCode = organization.TreasuryCode;
                    }
                    if (organization.VATType != null)
                    {
                        // The integer is cast straight to VATTypeENUM; in C# a number with no
                        // matching member is still stored as that number, so the range is not
                        // limited here.
                        Organization.VATType = (VATTypeENUM)organization.VATType.Value;
                    }
                    if (organization.Zip != null)
                    {
                        Organization.Zip = organization.Zip;
                    }
                    #endregion ============ Columns ============

                    #region ============ Get structure of organization tables ============
                    // An ID of 0 is passed to get each child table with its columns; the Clear
                    // calls that follow drop any rows, so the tables hold only what this request
                    // sends.
                    DataTable Addresses = Organization.GetDataTableOrganizationAddresses(0);
                    DataTable BankAccounts = Organization.GetDataTableOrganizationBankAccounts(0);
                    DataTable Phones = Organization.GetDataTableOrganizationPhones(0);

                    Addresses.Clear();
                    BankAccounts.Clear();
                    Phones.Clear();
                    #endregion ============ Get structure of organization tables ============

                    #region ========= Add ORGANIZATION ADDRESESS=================
                    // An empty list skips both the loop and AcceptChanges, which leaves the table
                    // empty after the Clear above.
                    if (organization.OrganizationAddresses.Count > 0)
                    {
                        for (i = 0; i < organization.OrganizationAddresses.Count; i++)
                        {
                       
                            DataRow dr = Addresses.NewRow();
                            // The row is added to the table first, so its index is always the last
                            // one. For example, when two addresses were already added in this
                            // loop, Count is 3 and newrow is 2.
                            Addresses.Rows.Add(dr);

                            #region ============ Columns ============
                            int newrow = Addresses.Rows.Count - 1;
                            if (organization.OrganizationAddresses[i].Address != null)
                            {
                                // Only columns sent in the request are set; the others keep the
                                // DataTable column default for a new row.
                                Addresses.Rows[newrow]["Address"] = organization.OrganizationAddresses[i].Address;
                            }
                            if (organization.OrganizationAddresses[i].Comment != null)
                            {
                                Addresses.Rows[newrow]["Comment"] = organization.OrganizationAddresses[i].Comment;
                            }
                            if (organization.OrganizationAddresses[i].SequenceNumber != null)
                            {
                                // SequenceNumber is copied only on create; the PUT handler below
                                // never writes this column.
                                Addresses.Rows[newrow]["SequenceNumber"] = organization.OrganizationAddresses[i].SequenceNumber;
                            }
                            if (organization.OrganizationAddresses[i].City != null)
                            {
                                Addresses.Rows[newrow]["City"] = organization.OrganizationAddresses[i].City;
                            }
                            if (organization.OrganizationAddresses[i].Zip != null)
                            {
                                Addresses.Rows[newrow]["Zip"] = organization.OrganizationAddresses[i].Zip;
                            }
                            if (organization.OrganizationAddresses[i].OA_CityID != null)
                            {
                                Addresses.Rows[newrow]["OA_CityID"] = organization.OrganizationAddresses[i].OA_CityID;
                            }
                            if (organization.OrganizationAddresses[i].OA_CountryID != null)
                            {
                                Addresses.Rows[newrow]["OA_CountryID"] = organization.OrganizationAddresses[i].OA_CountryID;
                            }
                            if (organization.OrganizationAddresses[i].Country != null)
                            {
                                Addresses.Rows[newrow]["Country"] = organization.OrganizationAddresses[i].Country;
                            }
                            #endregion ============ Columns ============
                        }      
                        // AcceptChanges marks every added row as Unchanged before Update runs;
                        // this is the state in which the table reaches the business object.
                        Addresses.AcceptChanges();
                    }
                    #endregion========= [POST] ORGANIZATION ADDRESESS =================

                    #region ========= Add ORGANIZATION BANK ACCOUNTS =================
                    if (organization.OrganizationBankAccounts.Count > 0)
                    {
                        for (i = 0; i < organization.OrganizationBankAccounts.Count; i++)
                        {
                            DataRow dr = BankAccounts.NewRow();
                            BankAccounts.Rows.Add(dr);
                            #region ============ Columns ============
                            int newrow = BankAccounts.Rows.Count - 1;
                            if (organization.OrganizationBankAccounts[i].Account != null)
                            {
                                // Same pattern as addresses: the row is appended, indexed as the
                                // last row, and filled only with the values that were sent.
                                BankAccounts.Rows[newrow]["Account"] = organization.OrganizationBankAccounts[i].Account;
                            }
                            if (organization.OrganizationBankAccounts[i].BankCode != null)
                            {
                                // The column name contains a space and must match the table's
                                // column exactly, or setting the value throws and the request ends
                                // in the catch block.
                                BankAccounts.Rows[newrow]["Bank code"] = organization.OrganizationBankAccounts[i].BankCode;
                            }
                            if (organization.OrganizationBankAccounts[i].OA_BanksID != null)
                            {
                                BankAccounts.Rows[newrow]["OA_BanksID"] = organization.OrganizationBankAccounts[i].OA_BanksID;
                            }
                            if (organization.OrganizationBankAccounts[i].Comment != null)
                            {
                                BankAccounts.Rows[newrow]["Comment"] = organization.OrganizationBankAccounts[i].Comment;
                            }
                            #endregion ============ Columns ============
                        }
                        BankAccounts.AcceptChanges();
                    }
                    #endregion  ========= Add ORGANIZATION BANK ACCOUNTS ==================

                    #region ========= Add ORGANIZATION PHONES ====================
                    // Phones carry only a number and a comment; as with the other lists, an empty
                    // list leaves the table empty.
                    if (organization.OrganizationPhones.Count > 0)
                    {
                        for (i = 0; i < organization.OrganizationPhones.Count; i++)
                        {
                            DataRow dr = Phones.NewRow();
                            Phones.Rows.Add(dr);
                            #region ============ Columns ============
                            int newrow = Phones.Rows.Count - 1;
                            if (organization.OrganizationPhones[i].Phone != null)
                            {
                                Phones.Rows[newrow]["Phone"] = organization.OrganizationPhones[i].Phone;
                            }
                            if (organization.OrganizationPhones[i].Comment != null)
                            {
                                Phones.Rows[newrow]["Comment"] = organization.OrganizationPhones[i].Comment;
                            }
                            #endregion ============ Columns ============
                        }
                        Phones.AcceptChanges();
                    }
                    #endregion  ========= Add ORGANIZATION PHONES ====================

                    #region ============  Update Database ============
                    // A single Update call; its boolean result alone decides between the success
                    // response and the error exit.
                    Saved = Organization.Update();
                    #endregion  ============  Update Database ============

                    #region ============  Preparing to output result ============
                    if (Saved)
                    {
                        ReturnID returnID = new ReturnID();
                        // ID and IDFieldName are read before Dispose, because the object is not
                        // used after it is released.
                        returnID.ID = Organization.ID;
                        returnID.IDFieldName = Organization.IDFieldName;
                        Organization.Dispose();
                        // The success path returns early and skips the shared cleanup at the end,
                        // so it closes and disposes the database itself.
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }
                    else
                    {
                        // Only the business object is released here. The database stays open
                        // because CombineErrors at the end still has to read the errors recorded
                        // on it.
                        Organization.Dispose();
                    }
                    #endregion ============  Preparing to output result ============

                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on DB with the controller and method names,
                // and control then falls through to the same error exit as a failed connect or
                // save.
                tools.AddError(DB, -1, ex.Message, "", "", "OrganizationsController", "PostOrganization", "JaldaDorWebService","JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Collects the errors recorded for this token; it must run before CloseDatabase, which
            // is why the close comes after it.
            Errors = tools.CombineErrors(DB, Token);

            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);

        }
        #endregion ========= [Controlers] POST =========
 
        #region ========= [Controlers] PUT =========

        // PUT: api/Put/
        [HttpPut]
        public async Task<IActionResult> PutOrganization(OrganizationUpdate organization)
        {
            // Uses the same connect, act, clean-up pattern as POST, but works on an existing
            // record and can edit or delete single child rows.
            DataBase DB;
            string Query = "";
            string Result = "";
            string Token = "";
            DateTime FirstLoginDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // Created outside the try so the catch and every early return can log to and release
            // it.
            DB = new DataBase();
            Tools tools = new Tools();
            LogOn logon = new LogOn();

            try
            {

                #region ========= Connecting the Database ===============
                // A false Connect skips everything and ends at the shared BadRequest with whatever
                // errors the login attempt recorded.
                if (logon.Connect(organization.Token, ref DB, ref Token))
                #endregion  Connecting the Database
                {

                    bool Saved;

                    #region ========= Read required organization ===============
                    OA_BusinessObject.Organization Organization = new OA_BusinessObject.Organization();

                    // Loads the existing organization by OA_DebitorCreditorID; on false the
                    // request stops at once with the combined errors and no fields are changed.
                    bool Read = Organization.GetByID(organization.OA_DebitorCreditorID, DB, false);
                    if (!Read)
                    {
                        Errors = tools.CombineErrors(DB, Token);

                        Organization.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(Errors);
                    }

                    #endregion ========= Read required organization ===============

                    #region ============ Columns ============
                    // This is a partial update: a null request field leaves the loaded value as it
                    // is, so a client cannot set a field to null through this endpoint.
                    if (organization.Address != null)
                    {
                       Organization.Address = organization.Address;
                    }
                    if (organization.CityName != null)
                    {
                        Organization.CityName = organization.CityName;
                    }
                    if (organization.Code != null)
                    {
                        Organization.Code = organization.Code;
                    }
                    if (organization.Comment != null)
                    {
                        Organization.Comment = organization.Comment;
                    }
                    if (organization.CountryName != null)
                    {
                        Organization.CountryName = organization.CountryName;
                    }
                    if (organization.DebitorCreditorGroup != null)
                    {
                        Organization.DebitorCreditorGroup = organization.DebitorCreditorGroup;
                    }
                    if (organization.FirstPerson != null)
                    {
                        Organization.FirstPerson = organization.FirstPerson;
                    }
                    if (organization.IsForeigner != null)
                    {
                        Organization.IsForeigner = organization.IsForeigner.Value;
                    }
                    if (organization.Name != null)
                    {
                        Organization.Name = organization.Name;
                    }
                    if (organization.OA_CityID != null)
                    {
                        Organization.OA_CityID = organization.OA_CityID.Value;
                    }
                    if (organization.OA_CountryID != null)
                    {
                        Organization.OA_CountryID = organization.OA_CountryID.Value;
                    }
                    if (organization.OA_DebitorCreditorGroupID != null)
                    {
                        Organization.OA_DebitorCreditorGroupID = organization.OA_DebitorCreditorGroupID.Value;
                    }
                    if (organization.OA_SalePriceTypesID != null)
                    {
                        Organization.OA_SalePriceTypesID = organization.OA_SalePriceTypesID.Value;
                    }
                    if (organization.SalePriceType != null)
                    {
                        Organization.SalePriceType = organization.SalePriceType;
                    }
                    if (organization.SecondPerson != null)
                    {
                        Organization.SecondPerson = organization.SecondPerson;
                    }
                    if (organization.SWIFT_Code != null)
                    {
                        Organization.SWIFT_Code = organization.SWIFT_Code;
                    }
                    if (organization.TreasuryCode != null)
                    {
                        Organization.TreasuryCode = organization.TreasuryCode;
                    }
                    if (organization.VATType != null)
                    {
                        Organization.VATType = (VATTypeENUM)organization.VATType.Value;
                    }
                    if (organization.Zip != null)
                    {
                        Organization.Zip = organization.Zip;
                    }
                    #endregion ============ Columns ============

                    #region ============ Get structure of organization tables ============
                    // The ID lookups below search these tables, so a child row can be edited or
                    // deleted only if it is present in the table returned here.
                    DataTable Addresses = Organization.GetDataTableOrganizationAddresses(0);
                    DataTable BankAccounts = Organization.GetDataTableOrganizationBankAccounts(0);
                    DataTable Phones = Organization.GetDataTableOrganizationPhones(0);

                    // After a clear, any later item with a nonzero ID fails the lookup and the
                    // request ends with an error, so only new rows (ID 0) can be sent together
                    // with a clear flag.
                    if (organization.ClearOrganizationAddresses == true)
                    {
                        Addresses.Clear();
                    }
                    if (organization.ClearOrganizationBankAccounts == true)
                    {
                        BankAccounts.Clear();
                    }
                    // The phone clear flag uses the DebitorCreditor name, unlike the two
                    // Organization-named flags above.
                    if (organization.ClearDebitorCreditorPhones == true)
                    {
                        Phones.Clear();
                    }
                    #endregion ============ Get structure of organization tables ============

                    #region ========= [PUT] ORGANIZATION ADDRESESS ================
                    if (organization.OrganizationAddresses.Count > 0)
                    {
                        // This starting value is never used, because row is reassigned on every
                        // pass before any column is written.
                        int row = Addresses.Rows.Count - 1;
                        int i;
                        for (i = 0; i < organization.OrganizationAddresses.Count; i++)
                        {
                            // An ID of 0 asks for a new row; any other value names an existing row
                            // to edit or delete. For example, item {ID 0} is appended and item {ID
                            // 17} is looked up.
                            int OA_DebitorCreditorAddressesID = Tools.GetIntValue(organization.OrganizationAddresses[i].OA_DebitorCreditorAddressesID.ToString());
                            if (OA_DebitorCreditorAddressesID == 0)
                            {
                                DataRow dr = Addresses.NewRow();
                                Addresses.Rows.Add(dr);
                                row = Addresses.Rows.Count - 1;
                            }
                            else
                            {
                                // FindInDataTable returns the row index, or -1 when no row has
                                // that ID in the column.
                                row = Tools.FindInDataTable(Addresses, "OA_DebitorCreditorAddressesID", OA_DebitorCreditorAddressesID.ToString(), 0,false);
                                if (row == -1)
                                {
                                    // The message names both the missing child ID and the
                                    // organization. Returning here means Update never runs, so
                                    // changes already made to the tables in this request are not
                                    // saved.
                                    tools.AddError(DB, -1, "OA_DebitorCreditorAddressesID=" + OA_DebitorCreditorAddressesID.ToString() + " not found in addresses list!  Debitor/Creditor (OA_DebitorCreditorID=" + organization.OA_DebitorCreditorID.ToString() + ").", "", "", "organizationController", "Putorganization", "JaldaDorWebService","JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    Errors = tools.CombineErrors(DB, Token);
                                    DB.Dispose();
                                    DB.CloseDatabase();
                                    DB.Dispose();
                                    return BadRequest(Errors);
                                }
                                // Only existing rows reach this check, so DeleteRow on a new item
                                // (ID 0) has no effect and the item is added instead.
                                if (Tools.GetBooleanValue(organization.OrganizationAddresses[i].DeleteRow.ToString()) == true)
                                {
                                    // Delete marks the row, and continue skips the column copying;
                                    // AcceptChanges further down removes rows marked this way from
                                    // the table.
                                    Addresses.Rows[row].Delete();
                                    continue;
                                }
                            }
                            #region ============ Columns ============

                            // The same null-means-unchanged rule as the header fields, applied to
                            // the row found or just added.
                            if (organization.OrganizationAddresses[i].Address != null)
                            {
                                Addresses.Rows[row]["Address"] = organization.OrganizationAddresses[i].Address;
                            }
                            if (organization.OrganizationAddresses[i].Comment != null)
                            {
                                Addresses.Rows[row]["Comment"] = organization.OrganizationAddresses[i].Comment;
                            }
                            if (organization.OrganizationAddresses[i].City != null)
                            {
                                Addresses.Rows[row]["City"] = organization.OrganizationAddresses[i].City;
                            }
                            if (organization.OrganizationAddresses[i].Country != null)
                            {
                                Addresses.Rows[row]["Country"] = organization.OrganizationAddresses[i].Country;
                            }
                            if (organization.OrganizationAddresses[i].Zip != null)
                            {
                                Addresses.Rows[row]["Zip"] = organization.OrganizationAddresses[i].Zip;
                            }
                            if (organization.OrganizationAddresses[i].OA_CityID != null)
                            {
                                Addresses.Rows[row]["OA_CityID"] = organization.OrganizationAddresses[i].OA_CityID;
                            }
                            if (organization.OrganizationAddresses[i].OA_CountryID != null)
                            {
                                Addresses.Rows[row]["OA_CountryID"] = organization.OrganizationAddresses[i].OA_CountryID;
                            }
                            #endregion ============ Columns ============
                        }
                    }
                    #endregion ========= [PUT] ORGANIZATION ADDRESESS ================

                    #region ========= [PUT] ORGANIZATION BANK ACCOUNTS ===============
                    // Bank accounts follow the same add, edit or delete by ID logic as the
                    // addresses above.
                    if (organization.OrganizationBankAccounts.Count > 0)
                    {
                        int row = BankAccounts.Rows.Count - 1;
                        int i;
                        for (i = 0; i < organization.OrganizationBankAccounts.Count; i++)
                        {
                            // 0 adds a row; a nonzero ID must already exist in BankAccounts or the
                            // request stops with an error.
                            int OA_DebitorCreditorBankAccountsID = Tools.GetIntValue(organization.OrganizationBankAccounts[i].OA_DebitorCreditorBankAccountsID.ToString());
                            if (OA_DebitorCreditorBankAccountsID == 0)
                            {
                                DataRow dr = BankAccounts.NewRow();
                                BankAccounts.Rows.Add(dr);
                                row = BankAccounts.Rows.Count - 1;
                            }
                            else
                            {
                                row = Tools.FindInDataTable(BankAccounts, "OA_DebitorCreditorBankAccountsID", OA_DebitorCreditorBankAccountsID.ToString(), 0, false);
                                if (row == -1)
                                {
                                    // The error names the bank account ID and the organization;
                                    // returning here drops every change made so far in this
                                    // request.
                                    tools.AddError(DB, -1, "OA_DebitorCreditorBankAccountsID=" + OA_DebitorCreditorBankAccountsID.ToString() + " not found in bank accounts list! Debitor/Creditor (OA_DebitorCreditorID=" + organization.OA_DebitorCreditorID.ToString() + ").", "", "", "organizationController", "Putorganization", "JaldaDorWebService","JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    Errors = tools.CombineErrors(DB, Token);
                                    DB.Dispose();
                                    DB.CloseDatabase();
                                    DB.Dispose();
                                    return BadRequest(Errors);
                                }
                                // DeleteRow is honoured only for existing rows; deleted rows skip
                                // the column copying.
                                if (Tools.GetBooleanValue(organization.OrganizationBankAccounts[i].DeleteRow.ToString()) == true)
                                {
                                    BankAccounts.Rows[row].Delete();
                                    continue;
                                }
                            }
                            #region ============ Columns ============
                            if (organization.OrganizationBankAccounts[i].OA_BanksID != null)
                            {
                                BankAccounts.Rows[row]["OA_BanksID"] = organization.OrganizationBankAccounts[i].OA_BanksID;
                            }
                            if (organization.OrganizationBankAccounts[i].Account != null)
                            {
                                BankAccounts.Rows[row]["Account"] = organization.OrganizationBankAccounts[i].Account;
                            }
                            if (organization.OrganizationBankAccounts[i].BankCode != null)
                            {
                                // The column name with a space has to match the POST handler and
                                // the table, or the assignment throws.
                                BankAccounts.Rows[row]["Bank code"] = organization.OrganizationBankAccounts[i].BankCode;
                            }
                            if (organization.OrganizationBankAccounts[i].Comment != null)
                            {
                                BankAccounts.Rows[row]["Comment"] = organization.OrganizationBankAccounts[i].Comment;
                            }
                            #endregion ============ Columns ============
                        }
                    }
                    #endregion ========= [PUT] ORGANIZATION BANK ACCOUNTS ==============

                    #region ========= [PUT] ORGANIZATION PHONES ===============
                    // Phones use the same ID-driven add, edit or delete logic as addresses and
                    // bank accounts.
                    if (organization.OrganizationPhones.Count > 0)
                    {
                        int row = Phones.Rows.Count - 1;
                        int i;
                        for (i = 0; i < organization.OrganizationPhones.Count; i++)
                        {
                            // 0 means a new phone row; a nonzero ID must match an
                            // OA_DebitorCreditorPhonesID already in Phones.
                            int OA_DebitorCreditorPhonesID = Tools.GetIntValue(organization.OrganizationPhones[i].OA_DebitorCreditorPhonesID.ToString());
                            if (OA_DebitorCreditorPhonesID == 0)
                            {
                                DataRow dr = Phones.NewRow();
                                Phones.Rows.Add(dr);
                                row = Phones.Rows.Count - 1;
                            }
                            else
                            {
                                row = Tools.FindInDataTable(Phones, "OA_DebitorCreditorPhonesID", OA_DebitorCreditorPhonesID.ToString(), 0, false);
                                if (row == -1)
                                {
                                    // The error names the phone ID and the organization, and the
                                    // request then returns before any save.
                                    tools.AddError(DB, -1, "OA_DebitorCreditorPhonesID=" + OA_DebitorCreditorPhonesID.ToString() + " not found in phone list! Debitor/Creditor (OA_DebitorCreditorID=" + organization.OA_DebitorCreditorID.ToString() + ").", "", "", "organizationController", "Putorganization", "JaldaDorWebService","JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    Errors = tools.CombineErrors(DB, Token);
                                    DB.Dispose();
                                    DB.CloseDatabase();
                                    DB.Dispose();
                                    return BadRequest(Errors);
                                }
                                // Marked rows are deleted, and continue skips the copying of Phone
                                // and Comment.
                                if (Tools.GetBooleanValue(organization.OrganizationPhones[i].DeleteRow.ToString()) == true)
                                {
                                    Phones.Rows[row].Delete();
                                    continue;
                                }
                            }
                            #region ============ Columns ============
                            if (organization.OrganizationPhones[i].Phone != null)
                            {
                                Phones.Rows[row]["Phone"] = organization.OrganizationPhones[i].Phone;
                            }
                            if (organization.OrganizationPhones[i].Comment != null)
                            {
                                Phones.Rows[row]["Comment"] = organization.OrganizationPhones[i].Comment;
                            }
                            #endregion ============ Columns ============
                        }
                    }
                    #endregion ========= [PUT] ORGANIZATION PHONES =======================

                    #region ============ AcceptChanges ==============
                    // Runs for all three tables even when their lists were empty. It commits added
                    // and edited rows and removes deleted ones before the object is saved.
                    Addresses.AcceptChanges();
                    BankAccounts.AcceptChanges();
                    Phones.AcceptChanges();
                    #endregion ============ AcceptChanges ==============

                    #region ============  Update Database ============
                    // The header fields and the child tables changed above are all in the object's
                    // state at this point; only the boolean result is checked.
                    Saved = Organization.Update();
                    #endregion  ============  Update Database ============

                    #region ============  Preparing to output result ============
                    if (Saved)
                    {

                        // The response carries the record's ID and the name of its ID field, read
                        // before the object is disposed.
                        ReturnID returnID = new ReturnID();
                        returnID.ID = Organization.ID;
                        returnID.IDFieldName = Organization.IDFieldName;

                        Organization.Dispose();
                        // Early return, so the database is closed and disposed here instead of at
                        // the shared exit.
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }
                    else
                    {
                        // The database stays open so the errors from the failed Update can still
                        // be combined below.
                        Organization.Dispose();
                    }
                    #endregion ============  Preparing to output result ============

                }
                #region ============ Preparing to send error ============
                // Ако  стигнем до тук, значи е възникнала грешка!
                #endregion ============ Preparing to send error ============
            }
            catch (Exception ex)
            {
                // Exceptions from any step after the DataBase was created are recorded on DB and
                // reported through the shared exit.
                tools.AddError(DB, -1, ex.Message, "", "", "OrganizationsController", "PutOrganization", "JaldaDorWebService","JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed connect, a failed save or an exception; the errors are read
            // before the database is closed.
            Errors = tools.CombineErrors(DB, Token);

            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
        #endregion ========= [Controlers] PUT =========

        #region ========= [Controlers] DELETE =========
        // DELETE: api/Delete/
        [HttpDelete]
        public async Task<IActionResult> DeleteOrganization(OrganizationDelete organization)
        {
            // Deletes an organization by ID, using the same connect and clean-up sequence as the
            // other two handlers.
            DataBase DB;
            string Query = "";
            string Result = "";
            string Token = "";
            DateTime FirstLoginDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // Created before the try so the catch and the shared error exit can use it.
            DB = new DataBase();
            Tools tools = new Tools();
            LogOn logon = new LogOn();

            try
            {

                #region ========= Connecting the Database ===============
                // On a false connect no delete is attempted and the login errors are returned.
                if (logon.Connect(organization.Token, ref DB, ref Token))
                #endregion  Connecting the Database
                {
 
                    bool Deleted;

                    OA_BusinessObject.Organization Organization = new OA_BusinessObject.Organization();

                    #region ============  Update Database ============
                    // Delete is given the ID directly and is called on a new object, without any
                    // GetByID first.
                    Deleted = Organization.Delete(organization.OA_DebitorCreditorID, DB, false);
                    #endregion  ============  Update Database ============

                    #region ============  Preparing to output result ============
                    if (Deleted)
                    {

                        // The response reports the object's ID and ID field name as they stand
                        // after Delete returns.
                        ReturnID returnID = new ReturnID();
                        returnID.ID = Organization.ID;
                        returnID.IDFieldName = Organization.IDFieldName;

                        Organization.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }
                    else
                    {
                        // The database stays open for CombineErrors at the end.
                        Organization.Dispose();
                    }
                    #endregion ============  Preparing to output result ============

                }
            }
            catch (Exception ex)
            {
                // Records the exception on DB so that it appears among the combined errors.
                tools.AddError(DB, -1, ex.Message, "", "", "OrganizationsController", "DeleteOrganization", "JaldaDorWebService","JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Gathers the errors for this token before the database is closed and returns them as
            // BadRequest.
            Errors = tools.CombineErrors(DB, Token);

            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
        #endregion ========= [Controlers] DELETE =========

    }
}
