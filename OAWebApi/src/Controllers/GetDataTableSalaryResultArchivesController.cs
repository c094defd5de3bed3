/*
 * Exposes a POST endpoint that returns one page of the salary result archive as a string.
 * LogOn.Connect checks the request token and fills the database object and the first-token value.
 * Only if it succeeds is a Salary object asked for the filtered, sorted page, and ListResult turns
 * the rows and the row and page counts into the response. Database errors or exceptions fall
 * through to Tools.CombineErrors and a 400 response, and the database is closed and disposed on
 * both paths.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers;

[Route("api/[controller]")]
[ApiController]
[ApiExplorerSettings(GroupName = "Salary")]
public class GetDataTableSalaryResultArchivesController : ControllerBase
{
    private readonly ILogger<GetDataTableSalaryResultArchivesController> _logger;

    public GetDataTableSalaryResultArchivesController(ILogger<GetDataTableSalaryResultArchivesController> logger)
    {
        _logger = logger;
    }

    [HttpPost]
    public async Task<ActionResult<string>> PostGetDataTableSalaryResultArchive(OAWebAPI.Models.GetDataTableSalaryResultArchive getDataTableSalaryResultArchive)
    {
        OA_BusinessObject.DataBase _database;
        string _cultureName = "";
        string _firstTokenUsed = "";
        string _serverName = "";
        string _databaseName = "";
        DateTime _lastUpdateDateCache = DateTime.MinValue;

        List<OAWebAPI.Models.Error>? errors = null;

        _database = new OA_BusinessObject.DataBase();
        var tools = new OAWebAPI.Controllers.Tools();
        var logOn = new OAWebAPI.Controllers.LogOn();
        try
        {
            // Connect takes the database and _firstTokenUsed by ref so it can assign them; the
            // value it leaves in _firstTokenUsed is later passed to CombineErrors.
            if (logOn.Connect(getDataTableSalaryResultArchive.Token, ref _database, ref _firstTokenUsed) == true)
            {
                var salary = new OA_BusinessObject.Salary();

                var dataTableSalaryResultArchive = salary.GetDataTableSalaryResultArchive(_database, getDataTableSalaryResultArchive.Filter, getDataTableSalaryResultArchive.Sort, getDataTableSalaryResultArchive.TopRecordsCount, getDataTableSalaryResultArchive.PageNumber);

                // Success is judged by the errors recorded on the database, not by an exception. A
                // nonzero count disposes salary and drops to the shared error path below.
                if (_database.ErrorsCount() == 0)
                {
                    ListResult _listResult = new ListResult();
                    // The row and page counts are read from salary after
                    // GetDataTableSalaryResultArchive has run, so this call has to come after the
                    // query.
                    string _returnValue = _listResult.GetListResult(salary.RowCountInSalaryResultArchiveList,
                                                                    salary.PageCountInSalaryResultArchiveList,
                                                                    getDataTableSalaryResultArchive.TopRecordsCount,
                                                                    getDataTableSalaryResultArchive.PageNumber,
                                                                    dataTableSalaryResultArchive);
                    _listResult.Dispose(); _listResult = null;
                    if (dataTableSalaryResultArchive != null) 
                    {
                        dataTableSalaryResultArchive = null;
                    }
                    salary.Dispose();
                    _database.CloseDatabase();
                    _database.Dispose();

                    return Ok(_returnValue);
                }
                salary.Dispose();
            }
        }
        catch (System.Exception ex)
        {
            // The exception text is recorded with code -1, so CombineErrors reports it with any
            // other recorded errors.
            tools.AddError(_database, -1, ex.Message, "", "", "GetDataTableSalaryResultArchiveController", "PostGetDataTableSalaryResultArchive", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
        }

        errors = tools.CombineErrors(_database, _firstTokenUsed);
        _database.CloseDatabase();
        _database.Dispose();
        return BadRequest(errors);
    }
}
