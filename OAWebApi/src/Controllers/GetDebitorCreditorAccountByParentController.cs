/*
 * Exposes a POST endpoint that looks up the debitor/creditor account under a given parent account
 * and returns its ID and ID field name. Once LogOn.Connect accepts the token,
 * Account.GetDebitorCreditorAccountByParent receives the parent, the DebitorCreditorID, the
 * database and the AddNewAccountIfNotExists and RaiseError flags. The response is built from the
 * Account object. Database errors, a failed Connect or an exception lead to a 400 with the
 * combined errors.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers;

[Route("api/[controller]")]
[ApiController]
[ApiExplorerSettings(GroupName = "Accounting - Chart of accounts")]
public class GetDebitorCreditorAccountByParentController : ControllerBase
{
    private readonly ILogger<GetDebitorCreditorAccountByParentController> _logger;

    public GetDebitorCreditorAccountByParentController(ILogger<GetDebitorCreditorAccountByParentController> logger)
    {
        _logger = logger;
    }

    [HttpPost]
    public async Task<ActionResult<ReturnID>> PostGetDebitorCreditorAccountByParent(OAWebAPI.Models.GetDebitorCreditorAccountByParent getDebitorCreditorAccountByParent)
    {
        OA_BusinessObject.DataBase _database;
        string _firstTokenUsed = "";
        DateTime _lastUpdateDateCache = DateTime.MinValue;

        int _returnValue;
        OAWebAPI.Models.ReturnID? returnID = null;
        List<OAWebAPI.Models.Error>? errors = null;

        _database = new OA_BusinessObject.DataBase();
        var tools = new OAWebAPI.Controllers.Tools();
        var logOn = new OAWebAPI.Controllers.LogOn();
        _returnValue = 0;
        try
        {
            if (logOn.Connect(getDebitorCreditorAccountByParent.Token, ref _database, ref _firstTokenUsed) == true)
            {
                var account = new OA_BusinessObject.Account();
                // The integer result goes into _returnValue, but the response below is built from
                // account.ID and account.IDFieldName as they stand after this call.
                _returnValue = account.GetDebitorCreditorAccountByParent(getDebitorCreditorAccountByParent.ParentAccount, getDebitorCreditorAccountByParent.DebitorCreditorID, _database, getDebitorCreditorAccountByParent.AddNewAccountIfNotExists, getDebitorCreditorAccountByParent.RaiseError);
                // A zero error count on the database is the only success test here.
                if (_database.ErrorsCount() == 0)
                {
                    returnID = new OAWebAPI.Models.ReturnID();
                    returnID.ID = account.ID;
                    returnID.IDFieldName = account.IDFieldName;
                    account.Dispose();
                    _database.CloseDatabase();
                    _database.Dispose();
                    return Ok(returnID);
                }
            }

        }
        catch (System.Exception ex)
        {
            tools.AddError(_database, -1, ex.Message, "", "", "GetDebitorCreditorAccountByParentController", "PostGetDebitorCreditorAccountByParent", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
        }

        // This is reached when Connect returns false, when the lookup left errors on the database,
        // or after an exception was recorded.
        errors = tools.CombineErrors(_database, _firstTokenUsed);
        _database.CloseDatabase();
        _database.Dispose();

        return BadRequest(errors);
    }
}
