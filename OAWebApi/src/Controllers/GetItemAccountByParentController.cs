/*
 * Exposes a POST endpoint that looks up an item's account under a given parent account and returns
 * its ID and ID field name. Once LogOn.Connect accepts the token, Account.GetItemAccountByParent
 * receives the parent account, OA_ItemsID, the database and the AddNewAccountIfNotExists and
 * RaiseError flags. The response is read from the Account object. A failed Connect, a nonzero
 * database error count or an exception leads to a 400 with the combined errors.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers;

[Route("api/[controller]")]
[ApiController]
[ApiExplorerSettings(GroupName = "Accounting - Chart of accounts")]
public class GetItemAccountByParentController : ControllerBase
{
    private readonly ILogger<GetItemAccountByParentController> _logger;

    public GetItemAccountByParentController(ILogger<GetItemAccountByParentController> logger)
    {
        _logger = logger;
    }

    [HttpPost]
    public async Task<ActionResult<ReturnID>> PostGetItemAccountByParent(OAWebAPI.Models.GetItemAccountByParent getItemAccountByParent)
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
            if (logOn.Connect(getItemAccountByParent.Token, ref _database, ref _firstTokenUsed) == true)
            {
                var account = new OA_BusinessObject.Account();
                // Success is judged afterwards by the database's error count, not by the integer
                // stored in _returnValue.
                _returnValue = account.GetItemAccountByParent(getItemAccountByParent.ParentAccount, getItemAccountByParent.OA_ItemsID, _database, getItemAccountByParent.AddNewAccountIfNotExists, getItemAccountByParent.RaiseError);
                if (_database.ErrorsCount() == 0)
                {
                    returnID = new OAWebAPI.Models.ReturnID();
                    // The ID and field name are read from the Account object after the lookup, not
                    // from the call's return value.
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
            tools.AddError(_database, -1, ex.Message, "", "", "GetItemAccountByParentController", "PostGetItemAccountByParent", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
        }

        // The error list is built from what the database recorded and the token value Connect set.
        // The database is then closed and disposed before the 400 is returned.
        errors = tools.CombineErrors(_database, _firstTokenUsed);
        _database.CloseDatabase();
        _database.Dispose();

        return BadRequest(errors);
    }
}
