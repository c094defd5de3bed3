/*
 * Serves one page of salary result fields over HTTP POST. The request token opens a database
 * session through LogOn.Connect. SalaryResultFields then reads the page into a DataTable, and
 * ListResult packs that table with its row and page counts into the string returned with 200. A
 * refused logon, errors recorded on the DataBase during the read, or an exception all fall through
 * to one exit, which gathers messages with Tools.CombineErrors and returns them with 400. The
 * single DataBase object is passed to every step and is closed and disposed before either
 * response.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OA_BusinessObject;
using System.Data;


namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token resolves to the class name without its Controller suffix, giving the
    /// route api/SalaryResultFieldsList.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class SalaryResultFieldsListController : ControllerBase
    {
        private readonly ILogger<SalaryResultFieldsListController> _logger;

        public SalaryResultFieldsListController(ILogger<SalaryResultFieldsListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<String>> PostListProps(ListProps LP)
        {
            DataBase DB;
            string sError = "", sWarning = "", sLogOn = "", sListResult = "";
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> lErrors = new List<Error>();
            DB = new DataBase();
            Tools TL = new Tools();
            LogOn LG = new LogOn();

            try
            {
                // Connect fills DB and sLogOn through ref; when it returns false, control skips to
                // the shared exit and sLogOn is handed to CombineErrors.
                if (LG.Connect(LP.Token, ref DB, ref sLogOn))
                {
                    SalaryResultFields SRF = new SalaryResultFields();
                    DataTable dt = SRF.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Success is judged by errors recorded on DB, not by whether dt came back, so
                    // a read that logged an error yields 400 even if a table exists.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        sListResult = LR.GetListResult(SRF.RowCount, SRF.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        LR.Dispose();
                        LR = null;

                        if (dt != null)
                        {
                            dt = null;
                        }

                        SRF.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(sListResult);
                    }
                    SRF.Dispose();
                }
            }
            catch (Exception ex)
            {
                TL.AddError(DB, -1, ex.Message, "", "", "SalaryResultFieldsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a refused logon, a logged read error or a caught exception; the
            // earlier success branch has already returned.
            lErrors = TL.CombineErrors(DB, sLogOn);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(lErrors);
        }
    }
}
