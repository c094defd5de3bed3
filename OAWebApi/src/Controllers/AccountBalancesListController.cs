/*
 * Returns a paged list of balances for one account as of a given date. The POST action logs on
 * with the request token and rejects a request that lacks a date or an account. It then fills a
 * DPCC parameter object with the date and the optional zero-results switch and hands it to the
 * business object, together with a filter built from the account. Results go out as JSON with row
 * and page counts. Every failure returns the errors recorded on the database object as a 400 list.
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
    public class AccountBalancesListController : ControllerBase
    {
        private readonly ILogger<AccountBalancesListController> _logger;

        public AccountBalancesListController(ILogger<AccountBalancesListController> logger)
        {
            _logger = logger;
        }

        // POST: api/AccountBalancesList
        [HttpPost]
        public async Task<ActionResult<string>> PostAccountBalancesListFilter(AccountBalancesListFilter accountBalancesListFilter)
        {
            DataBase DB;
            // The DPCC object carries the report parameters into GetDataTable; it is disposed on
            // the success path and on the two validation paths.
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
                if (LO.Connect(accountBalancesListFilter.Token, ref DB, ref Language) == true)
                {
                    // Date and Account are checked only after a successful logon, because AddError
                    // and CombineErrors record and read the message through the connected DB and
                    // the session Language.
                    if (accountBalancesListFilter.Date == null)
                    {
                        tls.AddError(DB, -1, "Date value not specified !", "", "", "AccountBalancesListController", "PostAccountBalancesListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
                        ErrList = tls.CombineErrors(DB, Language);
                        DB.CloseDatabase();
                        DB.Dispose();
                        dpcc.Dispose();
                        // Each validation branch cleans up and returns at once, so a request that
                        // lacks both Date and Account reports only the missing date.
                        tls = null;
                        return BadRequest(ErrList);
                    }

                    if (accountBalancesListFilter.Account == null)
                    {
                        tls.AddError(DB, -1, "Account not specified !", "", "", "AccountBalancesListController", "PostAccountBalancesListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
                        ErrList = tls.CombineErrors(DB, Language);
                        DB.CloseDatabase();
                        DB.Dispose();
                        dpcc.Dispose();
                        tls = null;
                        return BadRequest(ErrList);
                    }


                    AccountBalances accountBalances = new AccountBalances();

                    // This cast cannot fail because a null Date has already returned above; when
                    // ShowZeroResults is left out, DPCC keeps its own default.
                    dpcc.Date = (DateTime)accountBalancesListFilter.Date;
                    if (accountBalancesListFilter.ShowZeroResults != null)
                        dpcc.ShowZeroResults = (bool)accountBalancesListFilter.ShowZeroResults;

                    // The account becomes a filter expression in which every single quote is
                    // doubled, so O'Neil becomes [Account]=N'O''Neil' and the value stays inside
                    // the quoted literal; ReportType, ShowResultsInSaleUnit and PageNumber pass
                    // through from the request, and the other arguments are fixed.
                    DataTable dt = accountBalances.GetDataTable(DB, dpcc, 0, accountBalancesListFilter.TopRecordsCount, "[Account]=N'" + accountBalancesListFilter.Account.Replace("'", "''") + "'", "", false, false, accountBalancesListFilter.ReportType, accountBalancesListFilter.ShowResultsInSaleUnit, accountBalancesListFilter.PageNumber, "");
                    // Errors are read from DB rather than from a return value, so this count is
                    // what separates a usable result from a failure.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        // RowCount and PageCount are read from the business object only after
                        // GetDataTable, which is the call that sets them.
                        JSON = LR.GetListResult(accountBalances.RowCount, accountBalances.PageCount, accountBalancesListFilter.TopRecordsCount, accountBalancesListFilter.PageNumber, dt);
                        LR.Dispose();
                        LR = null;
                        if (dt != null)
                            dt = null;
                        accountBalances.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();
                        dpcc.Dispose();

                        return Ok(JSON);
                    }

                    accountBalances.Dispose();
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere after logon, including inside GetDataTable, is turned into
                // a recorded warning and reported through the shared tail below.
                tls.AddError(DB, -1, ex.Message, "", "", "AccountBalancesListController", "PostAccountBalancesListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
            }

            ErrList = tls.CombineErrors(DB, Language);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ErrList);
        }
    }
}
