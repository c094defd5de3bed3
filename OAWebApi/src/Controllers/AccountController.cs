/*
 * Creates, updates and deletes chart-of-accounts entries for a client that has logged on. Each
 * action connects through the logon object with the request token and works on one Account
 * business object bound to that database session. On success it answers with a ReturnID that holds
 * the record's ID and the name of its ID field. Create and update copy only the request fields
 * that are not null onto the object, so an omitted field keeps the value the object already had.
 * All failures fall through to one tail that turns the errors recorded on the database object into
 * a 400 list in the session language.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [Produces("application/json")]
    [Consumes("application/json")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Chart of accounts")]
    public class AccountController : ControllerBase
    {
        private readonly ILogger<AccountController> _logger;

        public AccountController(ILogger<AccountController> logger)
        {
            _logger = logger;
        }

        // POST: api/Account
        [HttpPost]
        public async Task<ActionResult> PostAccount(AccountAdd account)
        {
            // Creates a new account and returns its ID. A request that carries only a token still
            // reaches Update, using the starting values that AddNew sets.
            DataBase DB;
            string Language = "";
            DateTime dtTemp = DateTime.MinValue;
            List<Error> ErrList = new List<Error>();

            DB = new DataBase();

            Tools tls = new Tools();
            LogOn LO = new LogOn();

            try
            {
                // Language is filled by Connect and used by CombineErrors, so it must stay
                // declared outside the try block for the error tail to use it.
                if (LO.Connect(account.Token, ref DB, ref Language) == true)
                {
                    // parentAccountNumber defaults to an empty string, so AddNew always gets a
                    // non-null parent number even when the request names none.
                    string parentAccountNumber = "";

                    if (account.ParentAccountNumber != null)
                        parentAccountNumber = account.ParentAccountNumber;

                    Account a = new Account();
                    // AddNew prepares a new record under the given parent, with the Financial
                    // category and an empty last argument. The request fields below can then
                    // overwrite these starting values, including the parent number and the
                    // category.
                    a.AddNew(parentAccountNumber, DB, AccountCategoryENUM.Financial, "");

                    if (account.ParentAccountNumber != null)
                        a.ParentAccountNumber = account.ParentAccountNumber;

                    // Each nullable request value is cast only after its null check, so a field
                    // that is left out never throws here and never overwrites the value already
                    // set.
                    if (account.AccountCategoryInt != null)
                        a.AccountCategoryInt = (int)account.AccountCategoryInt;

                    if (account.OA_DebitorCreditorID != null)
                        a.OA_DebitorCreditorID = (int)account.OA_DebitorCreditorID;

                    if (account.OA_ItemsID != null)
                        a.OA_ItemsID = (int)account.OA_ItemsID;

                    if (account.AccountNumber != null)
                        a.AccountNumber = account.AccountNumber;

                    if (account.AccountName != null)
                        a.AccountName = account.AccountName;

                    if (account.AccountComment != null)
                        a.AccountComment = account.AccountComment;

                    if (account.AccountEnableMinusStockBalance != null)
                        a.AccountEnableMinusStockBalance = (bool)account.AccountEnableMinusStockBalance;

                    if (account.AccountIsClosed != null)
                        a.AccountIsClosed = (bool)account.AccountIsClosed;

                    if (account.AccountNonbalance != null)
                        a.AccountNonbalance = (bool)account.AccountNonbalance;

                    if (account.AccountTypeInt != null)
                        a.AccountTypeInt = (int)account.AccountTypeInt;

                    if (account.AccountWriteOffMethodInt != null)
                        a.AccountWriteOffMethodInt = (int)account.AccountWriteOffMethodInt;

                    // ID and IDFieldName are read only after Update reports success, so the client
                    // always receives the values the object holds after the write.
                    bool result = a.Update();
                    if (result == true)
                    {
                        ReturnID obj = new ReturnID();
                        obj.ID = a.ID;
                        obj.IDFieldName = a.IDFieldName;

                        a.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(obj);
                    }
                    // When Update returns false, the object is disposed and control drops to the
                    // error tail, which reports whatever Update recorded on DB.
                    a.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Errors from all three actions are recorded under the same controller string, and
                // only the method name tells them apart.
                tls.AddError(DB, -1, ex.Message, "", "", "AccountsController", "PostAccount", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
            }

            ErrList = tls.CombineErrors(DB, Language);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ErrList);
        }

        //Update
        [HttpPut]
        public async Task<IActionResult> PutAccount(AccountUpdate account)
        {
            // Updates an existing account located by OA_AccountsID. Unlike creation, the record
            // must load first, and a false result from GetByID skips straight to the error tail
            // without any change.
            DataBase DB;
            string Language = "";
            List<Error> ErrList = new List<Error>();

            DB = new DataBase();

            Tools tls = new Tools();
            LogOn LO = new LogOn();

            try
            {
                if (LO.Connect(account.Token, ref DB, ref Language) == true)
                {
                    Account a = new Account();
                    // GetByID loads the stored record into a, so the null-checked assignments
                    // below change only what the request supplies and leave every other stored
                    // value as it is.
                    bool oResult = a.GetByID(account.OA_AccountsID, DB);
                    if (oResult == true)
                    {
                        // The same field-by-field copy as in creation, except that
                        // ParentAccountNumber here can move the account under another parent
                        // instead of only naming its starting parent.
                        if (account.ParentAccountNumber != null)
                            a.ParentAccountNumber = account.ParentAccountNumber;

                        if (account.AccountCategoryInt != null)
                            a.AccountCategoryInt = (int)account.AccountCategoryInt;

                        if (account.OA_DebitorCreditorID != null)
                            a.OA_DebitorCreditorID = (int)account.OA_DebitorCreditorID;

                        if (account.OA_ItemsID != null)
                            a.OA_ItemsID = (int)account.OA_ItemsID;

                        if (account.AccountNumber != null)
                            a.AccountNumber = account.AccountNumber;

                        if (account.AccountName != null)
                            a.AccountName = account.AccountName;

                        if (account.AccountComment != null)
                            a.AccountComment = account.AccountComment;

                        if (account.AccountEnableMinusStockBalance != null)
                            a.AccountEnableMinusStockBalance = (bool)account.AccountEnableMinusStockBalance;

                        if (account.AccountIsClosed != null)
                            a.AccountIsClosed = (bool)account.AccountIsClosed;

                        if (account.AccountNonbalance != null)
                            a.AccountNonbalance = (bool)account.AccountNonbalance;

                        if (account.AccountTypeInt != null)
                            a.AccountTypeInt = (int)account.AccountTypeInt;

                        if (account.AccountWriteOffMethodInt != null)
                            a.AccountWriteOffMethodInt = (int)account.AccountWriteOffMethodInt;

                        // Update saves the loaded record with the changes applied; on success the
                        // answer echoes the record's ID, letting the client confirm which row
                        // changed.
                        bool result = a.Update();
                        if (result == true)
                        {
                            ReturnID obj = new ReturnID();
                            obj.ID = a.ID;
                            obj.IDFieldName = a.IDFieldName;
                            a.Dispose();

                            DB.CloseDatabase();
                            DB.Dispose();

                            return Ok(obj);
                        }
                        // A failed Update disposes the object and falls through to the shared
                        // tail, as a failed GetByID does.
                        a.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                tls.AddError(DB, -1, ex.Message, "", "", "AccountsController", "PutAccount", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
            }

            ErrList = tls.CombineErrors(DB, Language);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ErrList);
        }

        //Delete
        [HttpDelete]
        public async Task<IActionResult> DeleteAccount(AccountDelete account)
        {
            // Deletes the account with the given OA_AccountsID. The ReturnID in the success answer
            // is read from the object after Delete, because no record is loaded before it.
            DataBase DB;
            string Language = "";
            List<Error> ErrList = new List<Error>();

            DB = new DataBase();

            Tools tls = new Tools();
            LogOn LO = new LogOn();

            try
            {
                if (LO.Connect(account.Token, ref DB, ref Language) == true)
                {
                    Account a = new Account();
                    // Delete takes the ID and the session directly, so no GetByID comes before it;
                    // an ID that does not exist is left to Delete and the errors it records.
                    bool result = a.Delete(account.OA_AccountsID, DB);
                    if (result == true)
                    {
                        ReturnID obj = new ReturnID();
                        obj.ID = a.ID;
                        obj.IDFieldName = a.IDFieldName;
                        a.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(obj);
                    }
                    a.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are recorded as warnings on DB, so the caller sees them in the same
                // 400 error list as the errors recorded by Delete.
                tls.AddError(DB, -1, ex.Message, "", "", "AccountsController", "DeleteAccount", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
            }

            ErrList = tls.CombineErrors(DB, Language);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ErrList);
        }
    }
}
