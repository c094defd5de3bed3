/*
 * Returns one page of the trial balance passive accounts table over POST, with filtering, sorting
 * and paging taken as given from the ListProps request. After LogOn.Connect accepts the token, the
 * business object's GetDataTable runs the query. ListResult then packs the rows together with the
 * row and page counts into the string returned with 200. Errors recorded on the DataBase instance,
 * or an exception's message, end in a 400 response listing them.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using GalmeBex;
using System.Data;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// ИЗВАРШВАНЕ ⇒ Списък на пасивните сметки на Оборотна ведомост
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]

    public class TrialBalancePassiveAccountsListController : ControllerBase
    {
        private readonly ILogger<TrialBalancePassiveAccountsListController> _logger;

        public TrialBalancePassiveAccountsListController(ILogger<TrialBalancePassiveAccountsListController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// ИЗВАРШВАНЕ ⇒ ТАБЛИЦИ ⇒ Пасивни сметки ⇒ Списък според зададения филтър
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP)
        {
            DataBase db = null;
            string IPAddress = "";
            string userUID = "";
            string clientInfo = "";
            string Result = "";
            DateTime DateOfService = DateTime.MinValue;
            List<Error> ErrorsList = new List<Error>();

            db = new DataBase();
            Tools t = new Tools();
            LogOn lg = new LogOn();
            try
            {
                if (lg.Connect(LP.Token, ref db, ref userUID))
                {
                    OA_BusinessObject.TrialBalancePassiveAccounts tbpa = new OA_BusinessObject.TrialBalancePassiveAccounts();

                    // Filter and Sort are forwarded unchanged to the business object; this action
                    // adds no checks of its own on them.
                    DataTable dt = tbpa.GetDataTable(db, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // A non-zero error count on db after the query is the failure signal: tbpa is
                    // disposed and the shared tail returns the errors.
                    if (db.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // RowCount and PageCount are taken from tbpa after GetDataTable has run,
                        // and are passed alongside the requested page size and page number.
                        Result = lr.GetListResult(tbpa.RowCount, tbpa.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        lr.Dispose();
                        lr = null;
                        if (dt != null)
                        {
                            dt = null;
                        }
                        tbpa.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(Result);
                    }
                    else
                    {
                        tbpa.Dispose();
                    }
                }

            }
            catch (Exception ex)
            {
                t.AddError(db, -1, ex.Message, "", "", "TrialBalancePassiveAccountsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            ErrorsList = t.CombineErrors(db, userUID);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(ErrorsList);
        }

    }
}
