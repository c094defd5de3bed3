/*
 * Loads one partner by ID after a token logon and turns it into a response item: header fields
 * first, then its address, bank account, legal identifier and phone tables. Every failure path
 * ends in BadRequest with the errors that Tools.CombineErrors reads from the database, so those
 * errors are combined before the database is closed. The database object is created up front and
 * passed to LogOn.Connect by reference, and the rest of the request uses the instance held after
 * that call. There are four exits: failed logon, partner not found, success and a caught
 * exception.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;

using OAWebAPI.Models;

namespace OAWebAPI.Controllers;

/// <summary>
/// Exposes POST api/GetDebitorCreditorByID, returning one partner with its addresses, bank
/// accounts, legal identifiers and phones.
/// </summary>
[Route("api/[controller]")]
[ApiController]
[ApiExplorerSettings(GroupName = "Related tables")]
public class GetDebitorCreditorByIDController : ControllerBase
{
    private readonly ILogger<GetDebitorCreditorByIDController> _logger;

    /// <summary>
    /// The injected logger is stored in a field.
    /// </summary>
    public GetDebitorCreditorByIDController(ILogger<GetDebitorCreditorByIDController> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Returns the filled DebitorCreditorListItem as a 200 response, or a 400 response carrying the
    /// combined error list.
    /// </summary>
    [HttpPost]
    public async Task<ActionResult<DebitorCreditorListItem>> PostDebitorCreditor(OAWebAPI.Models.DebitorCreditor debitorCreditor)
    {
        OA_BusinessObject.DataBase _database;
        string _cultureName = "";
        string _firstTokenUsed = "";
        string _serverName = "";
        DateTime _lastUpdateDateCache = DateTime.MinValue;
        // A single counter serves all four loops, and each for statement sets it back to zero.
        int i;
        // Stays null until one of the failure paths fills it.
        List<OAWebAPI.Models.Error>? errors = null;

        // Created before the try so that the catch block can still record an error on it and close
        // it.
        _database = new OA_BusinessObject.DataBase();
        var tools = new OAWebAPI.Controllers.Tools();
        var logOn = new OAWebAPI.Controllers.LogOn();

        try
        {
            // The token is the only logon input; a false result goes to the else branch, which has
            // no partner object to release.
            if (logOn.Connect(debitorCreditor.Token, ref _database, ref _firstTokenUsed) == true)
            {
                // Holds the loaded partner, which is the source of every header field and child
                // table read below.
                var oaDebitorCreditor = new OA_BusinessObject.DebitorCreditor();

                // The third argument is passed as false; when the partner is not found, the reason
                // is expected in the database error list combined below.
                bool found = oaDebitorCreditor.GetByID(debitorCreditor.OA_DebitorCreditorID, _database, false);

                if(found == false)
                {
                    errors = tools.CombineErrors(_database, _firstTokenUsed);
                    // The partner object is released before the database it was loaded from is
                    // closed.
                    oaDebitorCreditor.Dispose();
                    _database.CloseDatabase();
                    _database.Dispose();
                    return BadRequest(errors);
                }


                // The header fields are copied first; the four child lists are then appended to
                // the collections this item already holds.
                DebitorCreditorListItem debitorCreditorItem = new DebitorCreditorListItem();
                // These are declared once and given a new instance on every row, so each list
                // entry is a separate object.
                DebitorCreditorAddressByID? debitorCreditorAddressByID;
                DebitorCreditorBankAccountByID? debitorCreditorBankAccountByID;
                DebitorCreditorLegalIdentifierByID? debitorCreditorLegalIdentifierByID;
                DebitorCreditorPhoneByID? debitorCreditorPhoneByID;

                debitorCreditorItem.OA_DebitorCreditorID = oaDebitorCreditor.ID;
                debitorCreditorItem.Address = oaDebitorCreditor.Address;
                debitorCreditorItem.BirthDay = oaDebitorCreditor.BirthDay;
                debitorCreditorItem.CityName = oaDebitorCreditor.CityName;
                debitorCreditorItem.ClockNumber = oaDebitorCreditor.ClockNumber;
                debitorCreditorItem.Code = oaDebitorCreditor.Code;
                debitorCreditorItem.Comment = oaDebitorCreditor.Comment;
                debitorCreditorItem.CountryName = oaDebitorCreditor.CountryName;
                debitorCreditorItem.DebitorCreditorGroup = oaDebitorCreditor.DebitorCreditorGroup;
                debitorCreditorItem.FirstPerson = oaDebitorCreditor.FirstPerson;
                // The flag is copied alongside BirthDay so callers can tell a missing birthday
                // from the default date value.
                debitorCreditorItem.IsBithDayNull = oaDebitorCreditor.IsBirthDayNull;
                debitorCreditorItem.IsForeigner = oaDebitorCreditor.IsForeigner;
                debitorCreditorItem.IsPerson = oaDebitorCreditor.IsPerson;
                debitorCreditorItem.Name = oaDebitorCreditor.Name;
                debitorCreditorItem.OA_CityID = oaDebitorCreditor.OA_CityID;
                debitorCreditorItem.OA_CountryID = oaDebitorCreditor.OA_CountryID;
                debitorCreditorItem.OA_DebitorCreditorGroupID = oaDebitorCreditor.OA_DebitorCreditorGroupID;
                debitorCreditorItem.OA_SalePriceTypesID = oaDebitorCreditor.OA_SalePriceTypesID;
                debitorCreditorItem.SalePriceType = oaDebitorCreditor.SalePriceType;
                debitorCreditorItem.SecondPerson = oaDebitorCreditor.SecondPerson;
                debitorCreditorItem.SWIFT_Code = oaDebitorCreditor.SWIFT_Code;
                debitorCreditorItem.TreasuryCode = oaDebitorCreditor.TreasuryCode;
                // VATType is sent as its integer value.
                debitorCreditorItem.VATType = (int)oaDebitorCreditor.VATType;
                debitorCreditorItem.Zip = oaDebitorCreditor.Zip;

                // The child tables are read from the partner already loaded, so they belong to the
                // ID fetched above.
                System.Data.DataTable dataTableDebitorCreditorAddresses = oaDebitorCreditor.GetDataTableDebitorCreditorAddresses();
                // The for loop would also skip an empty table, so zero rows simply leave the
                // address list as the item created it.
                if (dataTableDebitorCreditorAddresses.Rows.Count > 0)
                {
                    for (i = 0; i < dataTableDebitorCreditorAddresses.Rows.Count; i++)
                    {
                        debitorCreditorAddressByID = new DebitorCreditorAddressByID();
                        // The key column is cast directly and must never be DBNull; the other
                        // columns pass through NullValue, so a null text becomes "" and a null ID
                        // becomes 0.
                        debitorCreditorAddressByID.OA_DebitorCreditorAddressesID = (int)dataTableDebitorCreditorAddresses.Rows[i]["OA_DebitorCreditorAddressesID"];
                        // The second argument is the fallback for a null cell; for example, a
                        // DBNull Address becomes "".
                        debitorCreditorAddressByID.Address = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorAddresses.Rows[i]["Address"], "");
                        debitorCreditorAddressByID.Comment = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorAddresses.Rows[i]["Comment"], "");
                        debitorCreditorAddressByID.City = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorAddresses.Rows[i]["City"], "");
                        debitorCreditorAddressByID.Zip = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorAddresses.Rows[i]["Zip"], "");
                        // NullValue falls back to the string "0" so Convert.ToInt32 always gets a
                        // parsable value for null IDs.
                        debitorCreditorAddressByID.OA_CityID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorAddresses.Rows[i]["OA_CityID"], "0"));
                        debitorCreditorAddressByID.OA_CountryID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorAddresses.Rows[i]["OA_CountryID"], "0"));
                        debitorCreditorAddressByID.Country = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorAddresses.Rows[i]["Country"], "");
                        debitorCreditorItem.DebitorCreditorAddresses.Add(debitorCreditorAddressByID);
                    }
                }

                // Bank accounts follow the same pattern as addresses, and OA_BanksID falls back to
                // 0 through "0".
                System.Data.DataTable dataTableDebitorCreditorBankAccounts = oaDebitorCreditor.GetDataTableDebitorCreditorBankAccounts();
                if (dataTableDebitorCreditorBankAccounts.Rows.Count > 0)
                {
                    for (i = 0; i < dataTableDebitorCreditorBankAccounts.Rows.Count; i++)
                    {
                        debitorCreditorBankAccountByID = new DebitorCreditorBankAccountByID();
                        // A cast from object to int unboxes only a boxed Int32, so a key column of
                        // any other numeric type throws InvalidCastException, which ends in the
                        // catch block.
                        debitorCreditorBankAccountByID.OA_DebitorCreditorBankAccountsID = (int)dataTableDebitorCreditorBankAccounts.Rows[i]["OA_DebitorCreditorBankAccountsID"];
                        debitorCreditorBankAccountByID.OA_BanksID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorBankAccounts.Rows[i]["OA_BanksID"], "0"));
                        debitorCreditorBankAccountByID.Account = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorBankAccounts.Rows[i]["Account"], "");
                        // These column names contain spaces and must match the DataTable returned
                        // by the business object exactly.
                        debitorCreditorBankAccountByID.BankCode = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorBankAccounts.Rows[i]["Bank code"], "");
                        debitorCreditorBankAccountByID.BankName = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorBankAccounts.Rows[i]["Bank name"], "");
                        debitorCreditorBankAccountByID.Comment = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorBankAccounts.Rows[i]["Comment"], "");
                        debitorCreditorItem.DebitorCreditorBankAccounts.Add(debitorCreditorBankAccountByID);
                    }
                }

                // Legal identifiers add one date column, which is checked with Tools.IsDate before
                // conversion.
                System.Data.DataTable dataTableDebitorCreditorLegalIdentifiers = oaDebitorCreditor.GetDataTableDebitorCreditorLegalIdentifiers();
                if (dataTableDebitorCreditorLegalIdentifiers.Rows.Count > 0)
                {
                    for (i = 0; i < dataTableDebitorCreditorLegalIdentifiers.Rows.Count; i++)
                    {
                        debitorCreditorLegalIdentifierByID = new DebitorCreditorLegalIdentifierByID();
                        debitorCreditorLegalIdentifierByID.OA_LegalIdentifiersID = (int)dataTableDebitorCreditorLegalIdentifiers.Rows[i]["OA_LegalIdentifiersID"];
                        debitorCreditorLegalIdentifierByID.Number = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorLegalIdentifiers.Rows[i]["Number"], "");

                        // The date is set only when the cell holds a date, so a null or invalid
                        // value leaves Date at its default instead of throwing in
                        // Convert.ToDateTime.
                        if (OAWebAPI.Controllers.Tools.IsDate(dataTableDebitorCreditorLegalIdentifiers.Rows[i]["Date"]) == true)
                        {
                            debitorCreditorLegalIdentifierByID.Date = Convert.ToDateTime(dataTableDebitorCreditorLegalIdentifiers.Rows[i]["Date"]);
                        }

                        // "Issued by" also contains a space and must match the business object's
                        // column name exactly.
                        debitorCreditorLegalIdentifierByID.IssuedBy = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorLegalIdentifiers.Rows[i]["Issued by"], "");
                        debitorCreditorLegalIdentifierByID.Comment = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorLegalIdentifiers.Rows[i]["Comment"], "");
                        debitorCreditorItem.DebitorCreditorLegalIdentifiers.Add(debitorCreditorLegalIdentifierByID);
                    }
                }

                // Phones carry only a key, a number and a comment, with the text columns falling
                // back to "".
                System.Data.DataTable dataTableDebitorCreditorPhones = oaDebitorCreditor.GetDataTableDebitorCreditorPhones();
                if (dataTableDebitorCreditorPhones.Rows.Count > 0)
                {
                    for (i = 0; i < dataTableDebitorCreditorPhones.Rows.Count; i++)
                    {
                        debitorCreditorPhoneByID = new DebitorCreditorPhoneByID();
                        // The phone key is unboxed directly like the other keys, so a DBNull here
                        // throws and ends in the catch block.
                        debitorCreditorPhoneByID.OA_DebitorCreditorPhonesID = (int)dataTableDebitorCreditorPhones.Rows[i]["OA_DebitorCreditorPhonesID"];
                        debitorCreditorPhoneByID.Phone = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorPhones.Rows[i]["Phone"], "");
                        debitorCreditorPhoneByID.Comment = OAWebAPI.Controllers.Tools.NullValue(dataTableDebitorCreditorPhones.Rows[i]["Comment"], "");
                        debitorCreditorItem.DebitorCreditorPhones.Add(debitorCreditorPhoneByID);
                    }
                }

                // The item was built from values already read, so the partner and database can be
                // released before it is returned.
                oaDebitorCreditor.Dispose();
                _database.CloseDatabase();
                _database.Dispose();

                // Returning the object directly produces a 200 response with the item serialized.
                return debitorCreditorItem;
            }
            else
            {
                // On a failed logon the reason is expected among the database errors, so they are
                // combined before the database is closed.
                errors = tools.CombineErrors(_database, _firstTokenUsed);
                _database.CloseDatabase();
                _database.Dispose();
                return BadRequest(errors);
            }
        }
        catch (System.Exception ex)
        {
            // Unlike the other paths, an exception here is turned into a response inside the catch
            // block, so nothing runs after the try.
            tools.AddError(_database, -1, ex.Message, "", "", "GetDebitorCreditorByIDController", "PostDebitorCreditor", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            // The error added just above is combined with any errors the database already held,
            // and the first token used is passed along.
            errors = tools.CombineErrors(_database, _firstTokenUsed);
            _database.CloseDatabase();
            _database.Dispose();
            // Only this path has an exception message among its errors; the other failure paths
            // report only what the database recorded.
            return BadRequest(errors);
        }

    }
}
