/*
 * Serves one page of the accept operations list as a JSON string to a client that holds a session
 * token. The POST action opens a database session through the logon object and asks the business
 * object for a filtered, sorted page. It wraps the rows with the row and page counts. Every
 * failure ends in one shared tail, which returns the errors recorded on the database object as a
 * 400 list.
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
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class AcceptOperationsListController : ControllerBase
    {
        private readonly ILogger<AcceptOperationsListController> _logger;

        public AcceptOperationsListController(ILogger<AcceptOperationsListController> logger)
        {
            _logger = logger;
        }

        // POST: api/[controller]
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            DataBase DB;
            string CompanyID = "";
            string SessionToken = "";
            string Language = "";
            string JSON = "";
            DateTime dtTemp = DateTime.MinValue;
            List<Error> ErrList = new List<Error>();

            DB = new DataBase();

            Tools tls = new Tools();
            LogOn LO = new LogOn();

            try
            {
                // Connect receives DB and Language by reference, so on success both come back
                // filled in; Language is used later to localise the error list.
                if (LO.Connect(LP.Token, ref DB, ref Language) == true)
                {
                    OA_BusinessObject.AcceptOperation AO = new OA_BusinessObject.AcceptOperation();
                    // Filter, Sort, TopRecordsCount and PageNumber go to the business object
                    // unchanged, and it also sets the RowCount and PageCount read below.
                    DataTable dt = AO.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // GetDataTable records problems on DB instead of throwing them, so this count
                    // decides between the JSON answer and the error tail.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        JSON = LR.GetListResult(AO.RowCount, AO.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        LR.Dispose();
                        LR = null;
                        if (dt != null)
                            dt = null;
                        AO.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(JSON);
                    }

                    AO.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on DB as a warning, so the shared tail returns
                // it together with any other collected errors.
                tls.AddError(DB, -1, ex.Message, "", "", "AcceptOperationsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Warning);
            }

            ErrList = tls.CombineErrors(DB, Language);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ErrList);
        }
    }
}
