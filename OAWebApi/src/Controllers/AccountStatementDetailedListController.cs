/*
 * Returns a paged, detailed statement for one account over a date range. The POST action logs on
 * with the request token and requires a start date, an end date and an account, reporting only the
 * first one that is missing. It fills a DPCC parameter object with the range and any currency,
 * cost centre and cost unit selections. It then passes that object and the account to the business
 * object and wraps the rows with row and page counts as JSON. Every failure returns the errors
 * recorded on the database object as a 400 list.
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
    [ApiExplorerSettings(GroupName = "Accounting - Results")]
    public class AccountStatementDetailedListController : ControllerBase
    {
        private readonly ILogger<AccountStatementDetailedListController> _logger;

        public AccountStatementDetailedListController(ILogger<AccountStatementDetailedListController> logger)
        {
            _logger = logger;
        }

        // POST: api/AccountStatementDetailedList
        [HttpPost]
        public async Task<ActionResult<string>> PostAccountStatementsDetailedListFilter(AccountStatementsListFilter accountStatementsListFilter)
        {
            DataBase DB;
            // DPCC holds the date range and the optional ID selections that shape the statement;
            // it is disposed on the success path and on each validation path.
            DPCC dpcc;
            string CompanyID = "";
            string SessionToken = "";
            string Language = "";
            string JSON = "";
            DateTime dtTemp = DateTime.MinValue;
            List<Error> ErrList = new List<Error>();

            DB = new DataBase();
            dpcc = new DPCC();

            Tools tls = new Tools();
            LogOn LO = new LogOn();

            try
            {
                if (LO.Connect(accountStatementsListFilter.Token, ref DB, ref Language) == true)
                {
                    // The three required values are checked in order, and each check cleans up and
                    // returns at once. A request missing both dates therefore reports only
                    // DiapazonStartDate.
                    if (accountStatementsListFilter.DiapazonStartDate == null)
                    {
                        tls.AddError(DB, -1, "DiapazonStartDate value not specified !", "", "", "AccountStatementsDetailedListController", "PostAccountStatementsDetailedListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
                        ErrList = tls.CombineErrors(DB, Language);
                        DB.CloseDatabase();
                        DB.Dispose();
                        dpcc.Dispose();
                        tls = null;
                        return BadRequest(ErrList);
                    }

                    if (accountStatementsListFilter.DiapazonEndDate == null)
                    {
                        tls.AddError(DB, -1, "DiapazonEndDate value not specified !", "", "", "AccountStatementsDetailedListController", "PostAccountStatementsDetailedListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
                        ErrList = tls.CombineErrors(DB, Language);
                        DB.CloseDatabase();
                        DB.Dispose();
                        dpcc.Dispose();
                        tls = null;
                        return BadRequest(ErrList);
                    }

                    if (accountStatementsListFilter.Account == null)
                    {
                        tls.AddError(DB, -1, "Account value not specified !", "", "", "AccountStatementsDetailedListController", "PostAccountStatementsDetailedListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
                        ErrList = tls.CombineErrors(DB, Language);
                        DB.CloseDatabase();
                        DB.Dispose();
                        dpcc.Dispose();
                        tls = null;
                        return BadRequest(ErrList);
                    }

                    AccountStatementDetailed accountStatementDetailed = new AccountStatementDetailed();

                    // The currency, cost centre and cost unit selections are copied only when
                    // present; when they are left out, DPCC keeps its own defaults for them.
                    if (accountStatementsListFilter.CurrenciesIDs != null)
                        dpcc.CurrenciesIDs = accountStatementsListFilter.CurrenciesIDs;

                    if (accountStatementsListFilter.CostCentreIDs != null)
                        dpcc.CostCentreIDs = accountStatementsListFilter.CostCentreIDs;

                    if (accountStatementsListFilter.CostUnitIDs != null)
                        dpcc.CostUnitIDs = accountStatementsListFilter.CostUnitIDs;

                    // These casts cannot fail because null dates have already returned above. The
                    // code does not compare the start date with the end date.
                    dpcc.DiapazonStartDate = (DateTime)accountStatementsListFilter.DiapazonStartDate;
                    dpcc.DiapazonEndDate = (DateTime)accountStatementsListFilter.DiapazonEndDate;

                    // ShowDiapazon is always set to true for this list, alongside the two range
                    // dates that are required above.
                    dpcc.ShowDiapazon = true;

                    // The account goes in as a plain argument, not as a filter expression like the
                    // one the balances list builds; 0 and false are fixed for this call, and
                    // TopRecordsCount with PageNumber chooses the page.
                    DataTable dt = accountStatementDetailed.GetDataTable(DB, dpcc, accountStatementsListFilter.Account, 0, false, accountStatementsListFilter.TopRecordsCount, accountStatementsListFilter.PageNumber);
                    // The business object records errors on DB instead of throwing them, so a zero
                    // count is the only signal that dt and the counts can be used.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        // RowCount and PageCount come from the business object after GetDataTable
                        // has run, and the request's TopRecordsCount and PageNumber are echoed
                        // into the JSON beside them.
                        JSON = LR.GetListResult(accountStatementDetailed.RowCount, accountStatementDetailed.PageCount, accountStatementsListFilter.TopRecordsCount, accountStatementsListFilter.PageNumber, dt);
                        LR.Dispose();
                        LR = null;
                        if (dt != null)
                            dt = null;
                        accountStatementDetailed.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();
                        dpcc.Dispose();

                        return Ok(JSON);
                    }

                    accountStatementDetailed.Dispose();
                }
            }
            catch (Exception ex)
            {
                // A thrown exception is recorded as a warning, so it reaches the client through
                // the same 400 error list as the validation messages.
                tls.AddError(DB, -1, ex.Message, "", "", "AccountStatementsDetailedListController", "PostAccountStatementsDetailedListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
            }

            ErrList = tls.CombineErrors(DB, Language);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ErrList);
        }
    }
}
