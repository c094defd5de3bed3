/*
 * Serves a paged list of cash income orders over POST. LogOn.Connect checks the request's token
 * and supplies the DataBase instance plus a token that is later used for error reporting.
 * CashIncomeOrder then reads a DataTable using the request's record count, filter, sort and page
 * number, and ListResult turns that table, together with the row and page counts, into the string
 * returned with 200. Every failure ends in a 400 carrying the list built by Tools.CombineErrors: a
 * refused token, errors recorded against the DataBase instance, or an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using OA_BusinessObject;
using GalmeBex;
using OAWebAPI.Models;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Menegerial transactions")]
    public class CashIncomeOrdersListController : ControllerBase
    {
        private readonly ILogger<CashIncomeOrdersListController> _logger;
       
        public CashIncomeOrdersListController(ILogger<CashIncomeOrdersListController> logger)
        {
            _logger = logger;            
        }


        #region POST

        // POST: api/CashIncomeOrdersList
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(CashIncomeOrdersListProps LP)
        {
            DataBase s;
            string message = "";
            string scode = "";
            string token = "";
            string res = "";
            DateTime expiration = DateTime.MinValue;
            List<OAWebAPI.Models.Error> OAErrors = new List<OAWebAPI.Models.Error>();

            s = new DataBase();

            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn l = new OAWebAPI.Controllers.LogOn();

            try
            {
                // When Connect returns false, nothing else in the try block runs and control drops
                // to the shared 400 path below.
                if (l.Connect(LP.Token, ref s, ref token))
                {
                    OA_BusinessObject.CashIncomeOrder CM = new OA_BusinessObject.CashIncomeOrder();

                    DataTable dt = CM.GetDataTable(s, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Success is judged by the DataBase error count, not by the returned table, so
                    // a non-null table with a recorded error still ends in a 400.
                    if (s.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();

                        res = LR.GetListResult(CM.RowCount, CM.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);

                        LR.Dispose();
                        LR = null;

                        if (dt != null)
                        {
                            dt = null;
                        }

                        CM.Dispose();

                        s.CloseDatabase();
                        s.Dispose();

                        return Ok(res);
                    }
                    else
                    {
                        CM.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is not rethrown; its message is recorded so that the common path
                // below reports it to the caller.
                t.AddError(s, -1, e.Message, "", "", "CashIncomeOrdersListController", "PostListProps",
                    "JaldaDorWebService", "JaldaDor",
                    ErrorTypeENUM.ErrorType_Error);
            }

            // This path is reached after a refused token, recorded errors or a caught exception,
            // and the returned list becomes the 400 body.
            OAErrors = t.CombineErrors(s, token);

            s.CloseDatabase();
            s.Dispose();

            return BadRequest(OAErrors);
        }

        #endregion
    }
}
