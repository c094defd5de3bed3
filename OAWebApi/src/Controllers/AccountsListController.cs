/*
 * Returns one page of the chart of accounts as a JSON string. The POST action logs on with the
 * request token and passes the client's filter, sort, page size and page number straight to the
 * Account business object. It then wraps the resulting rows with row and page counts. Errors
 * recorded on the database object, a refused token or a thrown exception all end in a 400 list of
 * errors in the session language.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using System.Data;
using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Chart of accounts")]
    public class AccountsListController : ControllerBase
    {
        private readonly ILogger<AccountsListController> _logger;

        public AccountsListController(ILogger<AccountsListController> logger)
        {
            _logger = logger;
        }

        // POST: api/AccountsList
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(AccountsListProps LP)
        {
            DataBase DB;
            string Language = "";
            string JSON = "";
            DateTime dtTemp = DateTime.MinValue;
            List<Error> ErrList = new List<Error>();

            DB = new DataBase();
            // The Account object is created before logon and disposed on both outcomes of the
            // error-count check.
            Account account = new Account();
            Tools tls = new Tools();
            LogOn LO = new LogOn();

            try
            {
                // Connect fills DB and Language by reference; a refused token records nothing here
                // and goes straight to the shared error tail.
                if (LO.Connect(LP.Token, ref DB, ref Language) == true)
                {
                    // Filter and Sort are passed to the business object unchanged, and it sets the
                    // RowCount and PageCount read below.
                    DataTable dt = account.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // A zero error count on DB is the only sign that dt and the counts are valid;
                    // otherwise the error tail reports what GetDataTable recorded.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        JSON = LR.GetListResult(account.RowCount, account.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        LR.Dispose();
                        LR = null;
                        if (dt != null)
                            dt = null;
                        account.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(JSON);
                    }

                    account.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on DB as a warning and returned by the shared
                // tail together with any other collected errors.
                tls.AddError(DB, -1, ex.Message, "", "", "AccountsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
            }

            ErrList = tls.CombineErrors(DB, Language);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ErrList);
        }
    }
}
