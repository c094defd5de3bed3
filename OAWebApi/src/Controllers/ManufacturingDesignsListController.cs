/*
 * Serves a paged, filtered and sorted list of manufacturing designs over POST at
 * api/ManufacturingDesignsList. The token opens a database session through LogOn, and
 * ManufacturingDesign.GetDataTable fetches the requested page. ListResult combines that table with
 * the row and page counts into the string returned with 200. Any failure ends in a tail that
 * returns the errors recorded on DB with 400.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class ManufacturingDesignsListController : ControllerBase
    {
        private readonly ILogger<ManufacturingDesignsListController> _logger;

        public ManufacturingDesignsListController(ILogger<ManufacturingDesignsListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP) 
        {
            DataBase DB;
            string RetVal = string.Empty;
            string ErrorScreen = string.Empty;
            string User_GUID = string.Empty;
            string Output = "";
            DateTime dtNull = DateTime.MinValue;
            System.Collections.Generic.List<OAWebAPI.Models.Error> Errors = new System.Collections.Generic.List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                if (LO.Connect(LP.Token, ref DB, ref User_GUID))
                {
                    OA_BusinessObject.ManufacturingDesign M = new OA_BusinessObject.ManufacturingDesign();
                    // TopRecordsCount, Filter, Sort and PageNumber go straight to the business
                    // object, and M.RowCount and M.PageCount are read only after this call.
                    DataTable dt = M.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Success is judged by the errors recorded on DB, not by dt, so a null table
                    // with no errors still reaches GetListResult.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult l = new ListResult();
                        Output = l.GetListResult(M.RowCount, M.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        l.Dispose();
                        l = null;
                        if (dt != null) dt = null;
                        M.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Output);
                    }
                    M.Dispose();
                }
            }
            catch (Exception aErr)
            {
                T.AddError(DB, -1, aErr.Message, "", "", "ManufacturingDesignsListController", "PostListProps", "JaldaDorWebService", "JaldaDor");
            }
            // Runs after a rejected token, recorded errors or an exception.
            Errors = T.CombineErrors(DB, User_GUID);
            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }
    }
}
