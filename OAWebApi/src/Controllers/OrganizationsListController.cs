/*
 * Returns one page of organizations as a JSON string. After LogOn.Connect accepts the token,
 * Organization.GetDataTable fetches rows using the top count, filter, sort and page number from
 * ListProps. ListResult.GetListResult then wraps those rows together with the object's row and
 * page counts. Errors recorded on the database, a failed connect or an exception all end in a
 * BadRequest with the combined errors.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class OrganizationsListController : ControllerBase
    {
        private readonly ILogger<OrganizationsListController> _logger;

        public OrganizationsListController(ILogger<OrganizationsListController> logger)
        {
            _logger = logger;
        }

        #region ========= [Controlers] POST =========
        // POST: api/list
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {

            DataBase DB;
            string Query = "";
            string Result = "";
            string Token = "";
            string jsonContent = "";
            DateTime FirstLoginDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            DB = new DataBase();
            Tools tools = new Tools();
            LogOn logon = new LogOn();

            try
            {

                #region ========= Connecting the Database ===============
                // Connect fills DB and Token; on false nothing is queried and the shared error
                // exit runs.
                if (logon.Connect(LP.Token, ref DB, ref Token))
                #endregion  Connecting the Database
                {
                    OA_BusinessObject.Organization Organization = new OA_BusinessObject.Organization();

                    // The paging and filtering values from the request are passed through
                    // unchanged; RowCount and PageCount are read from the same object afterwards.
                    DataTable dt = Organization.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Success is judged by the errors recorded on DB rather than by a return
                    // value, so any error logged during the query turns the response into
                    // BadRequest.
                    if (DB.ErrorsCount() == 0)
                    {
                        #region ============ Prepare output ==============
                        ListResult listResult = new ListResult();
                        // The result is already serialized JSON, and it is returned through Ok.
                        jsonContent = listResult.GetListResult(Organization.RowCount, Organization.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);

                        listResult.Dispose();
                        listResult = null;
                        if (dt != null)
                        {
                            dt = null;
                        }
                        Organization.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(jsonContent);
                        #endregion ============ Prepare output ==============

                    }
                    else
                    {
                        Organization.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded on DB, and its message reaches the client through
                // CombineErrors below.
                tools.AddError(DB, -1, ex.Message, "", "", "OrganizationsListController", "PostListProps", "JaldaDorWebService","JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            Errors = tools.CombineErrors(DB, Token);

            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
        #endregion ========= [Controlers] POST =========
   }
}
