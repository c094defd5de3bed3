/*
 * Exposes a POST endpoint that checks the caller's token, loads a page of accounting entries
 * within an optional date range, and returns them as one serialized string. LogOn.Connect fills
 * the database handle and user name. Entries.GetDataTable then reads the rows, and
 * ListResult.GetListResult builds the response from them. A rejected token, errors recorded on the
 * handle, or an exception all reach one shared exit that combines the errors and returns 400.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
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
    [ApiExplorerSettings(GroupName = "Accounting - Entries")]
    public class EntriesListController : ControllerBase
    {
        private readonly ILogger<EntriesListController> _logger;

        public EntriesListController(ILogger<EntriesListController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Return entries by DPCC, DateFrom and DateTo 
        /// </summary>
        /// <response code="400">Errors</response>
        /// <response code="200">DataTable data</response>

        [HttpPost]
        public async Task<ActionResult<string>> PostDPCCAndListFilter(DPCCAndEntriesListFilter dPCCAndListFilter)
        {
            DataBase dataBase;

            string companyName = "";
            string databaseName = "";

            string ret = "";

            string userName = "";
            DateTime RegDate = DateTime.MinValue;

            List<Error> errors = new List<Error>();

            dataBase = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // When Connect returns false nothing is recorded here, so the 400 body holds only
                // the errors already on dataBase.
                if (logOn.Connect(dPCCAndListFilter.Token, ref dataBase, ref userName))
                {
                    DPCC dPCC = new DPCC();

                    // A null date leaves DPCC's own default in place, while ShowDiapazon is set to
                    // true either way.
                    if(dPCCAndListFilter.DiapazonStartDate != null )
                    {
                        dPCC.DiapazonStartDate = dPCCAndListFilter.DiapazonStartDate.Value;
                    }

                    if(dPCCAndListFilter.DiapazonEndDate != null)
                    {
                        dPCC.DiapazonEndDate = dPCCAndListFilter.DiapazonEndDate.Value;
                    }
                    dPCC.ShowDiapazon = true;

                    Entries entries = new Entries();

                    int topRecordsCount = dPCCAndListFilter.TopRecordsCount;
                    string sFilter = dPCCAndListFilter.Filter;
                    string sSort = dPCCAndListFilter.Sort;
                    bool Joined = false;
                    int PageNumber = dPCCAndListFilter.PageNumber;

                     DataTable dataTable = entries.GetDataTable(dataBase, dPCC, topRecordsCount, sFilter, sSort, Joined, PageNumber);
                    // Failures inside GetDataTable are found through the error count on the
                    // database handle, not through exceptions. A nonzero count skips this branch
                    // and ends in BadRequest.
                    if(dataBase.ErrorsCount() == 0)
                    {
                        ListResult listResult = new ListResult();

                        // RowCount and PageCount are read from entries after GetDataTable has run.
                        // The page size and page number are the caller's own request values.
                        ret = listResult.GetListResult(entries.RowCount, entries.PageCount, dPCCAndListFilter.TopRecordsCount, dPCCAndListFilter.PageNumber, dataTable);

                        listResult.Dispose();
                        listResult = null;
                        
                        if(dataTable != null)
                        {
                            dataTable = null;
                        }

                        dPCC.Dispose();
                        entries.Dispose();

                        // The success path closes and disposes the database here because it
                        // returns before the shared cleanup below.
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return Ok(ret);
                    }                    
                    
                    dPCC.Dispose();
                    entries.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is stored on the database handle so that CombineErrors
                // below includes it in the 400 response.
                tools.AddError(dataBase, -1, ex.Message, "", "", this.GetType().Name, "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // If Connect never set userName, it is still an empty string when passed here.
            errors = tools.CombineErrors(dataBase, userName);
            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(errors);
        }       
    }
}
