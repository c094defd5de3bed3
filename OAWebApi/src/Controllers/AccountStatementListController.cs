/*
 * Returns a paged statement for one account over a date range. It has the same structure as the
 * detailed statement list but is backed by the AccountStatement business object. The POST action
 * logs on, requires a start date, an end date and an account, and loads the range and any
 * currency, cost centre and cost unit selections into a DPCC parameter object. It then asks the
 * business object for one page. Rows, row count and page count go back as JSON, and any failure
 * returns the recorded errors as a 400 list.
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
    public class AccountStatementListController : ControllerBase
    {
        private readonly ILogger<AccountStatementListController> _logger;

        public AccountStatementListController(ILogger<AccountStatementListController> logger)
        {
            _logger = logger;
        }

        // POST: api/AccountStatementList
        [HttpPost]
        public async Task<ActionResult<string>> PostAccountStatementsListFilter(AccountStatementsListFilter accountStatementsListFilter)
        {
            DataBase DB;
            // The DPCC parameter object carries the range and the optional selections into
            // GetDataTable; it is disposed on the success path and on each validation path.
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
                // Validation messages need a connected DB and the session Language to be recorded
                // and localised, so the required-value checks run only after a successful logon.
                if (LO.Connect(accountStatementsListFilter.Token, ref DB, ref Language) == true)
                {
                    // Only the first missing value is reported, because each check returns as soon
                    // as it fails; a request missing all three values reports only the start date.
                    if (accountStatementsListFilter.DiapazonStartDate == null)
                    {
                        tls.AddError(DB, -1, "DiapazonStartDate value not specified !", "", "", "AccountStatementsListController", "PostAccountStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
                        ErrList = tls.CombineErrors(DB, Language);
                        DB.CloseDatabase();
                        DB.Dispose();
                        dpcc.Dispose();
                        tls = null;
                        return BadRequest(ErrList);
                    }

                    if (accountStatementsListFilter.DiapazonEndDate == null)
                    {
                        tls.AddError(DB, -1, "DiapazonEndDate value not specified !", "", "", "AccountStatementsListController", "PostAccountStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
                        ErrList = tls.CombineErrors(DB, Language);
                        DB.CloseDatabase();
                        DB.Dispose();
                        dpcc.Dispose();
                        tls = null;
                        return BadRequest(ErrList);
                    }

                    if (accountStatementsListFilter.Account == null)
                    {
                        tls.AddError(DB, -1, "Account value not specified !", "", "", "AccountStatementsListController", "PostAccountStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
                        ErrList = tls.CombineErrors(DB, Language);
                        DB.CloseDatabase();
                        DB.Dispose();
                        dpcc.Dispose();
                        tls = null;
                        return BadRequest(ErrList);
                    }

                    AccountStatement accountStatement = new AccountStatement();

                    // The ID selections are copied only when the request sends them; otherwise
                    // DPCC's own defaults apply.
                    if (accountStatementsListFilter.CurrenciesIDs != null)
                        dpcc.CurrenciesIDs = accountStatementsListFilter.CurrenciesIDs;

                    if (accountStatementsListFilter.CostCentreIDs != null)
                        dpcc.CostCentreIDs = accountStatementsListFilter.CostCentreIDs;

                    if (accountStatementsListFilter.CostUnitIDs != null)
                        dpcc.CostUnitIDs = accountStatementsListFilter.CostUnitIDs;

                    // The null checks above guarantee that both casts succeed. No check is made
                    // that the start date comes before the end date.
                    dpcc.DiapazonStartDate = (DateTime)accountStatementsListFilter.DiapazonStartDate;
                    dpcc.DiapazonEndDate = (DateTime)accountStatementsListFilter.DiapazonEndDate;

                    // The range flag is always set, so this list is always produced for the
                    // requested period.
                    dpcc.ShowDiapazon = true;

                    // The account is passed directly rather than as a filter expression. The fixed
                    // 0 and false arguments match those used by the detailed statement list, and
                    // TopRecordsCount with PageNumber selects the page.
                    DataTable dt = accountStatement.GetDataTable(DB, dpcc, accountStatementsListFilter.Account, 0, false, accountStatementsListFilter.TopRecordsCount, accountStatementsListFilter.PageNumber);
                    // Success is judged by the error count on DB, not by dt, because GetDataTable
                    // records its problems there.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        // RowCount and PageCount are valid only after GetDataTable and are read
                        // from the same object that produced dt.
                        JSON = LR.GetListResult(accountStatement.RowCount, accountStatement.PageCount, accountStatementsListFilter.TopRecordsCount, accountStatementsListFilter.PageNumber, dt);
                        LR.Dispose();
                        LR = null;
                        if (dt != null)
                            dt = null;
                        accountStatement.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();
                        dpcc.Dispose();

                        return Ok(JSON);
                    }

                    accountStatement.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception text is recorded as a warning, so the client receives it through
                // the shared 400 error list.
                tls.AddError(DB, -1, ex.Message, "", "", "AccountStatementsListController", "PostAccountStatementsListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
            }

            ErrList = tls.CombineErrors(DB, Language);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ErrList);
        }
    }
}
