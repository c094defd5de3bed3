/*
 * Exposes a POST endpoint that loads one employee department by ID and returns its fields together
 * with its position titles. After LogOn.Connect succeeds, EmployeeDepartment.Get fills the
 * business object. If Get returns false, the errors gathered on the database are returned as a
 * 400. Otherwise the department's ID, name, comment and parent are copied into an
 * EmployeeDepartmentByID, and each row of GetDataTableEmployeePositionTitle becomes one entry in
 * its EmployeePosition list. Each branch closes and disposes the database itself before returning.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;

using OAWebAPI.Models;

namespace OAWebAPI.Controllers;

[Route("api/[controller]")]
[ApiController]
[ApiExplorerSettings(GroupName = "Salary")]
public class GetEmployeeDepartmentByIDController : ControllerBase
{
    private readonly ILogger<GetEmployeeDepartmentByIDController> _logger;

    public GetEmployeeDepartmentByIDController(ILogger<GetEmployeeDepartmentByIDController> logger)
    {
        _logger = logger;
    }

    [HttpPost]
    public async Task<ActionResult<EmployeeDepartmentByID>> PostItem(OAWebAPI.Models.EmployeeDepartment EmployeeDepartment)
    {
        OA_BusinessObject.DataBase _database;
        string _cultureName = "";
        string _firstTokenUsed = "";
        string _serverName = "";
        DateTime _lastUpdateDateCache = DateTime.MinValue;
        int i;
        List<OAWebAPI.Models.Error>? errors = null;

        _database = new OA_BusinessObject.DataBase();
        var tools = new OAWebAPI.Controllers.Tools();
        var logOn = new OAWebAPI.Controllers.LogOn();

        try
        {
            if (logOn.Connect(EmployeeDepartment.Token, ref _database, ref _firstTokenUsed) == true)
            {
                var oaEmployeeDepartment = new OA_BusinessObject.EmployeeDepartment();

                // The third argument is the literal false. A false result counts as a failed
                // lookup and returns whatever errors the database holds.
                bool found = oaEmployeeDepartment.Get(EmployeeDepartment.OA_EmployeeDepartmentID, _database, false);

                if(found == false)
                {
                    errors = tools.CombineErrors(_database, _firstTokenUsed);
                    oaEmployeeDepartment.Dispose();
                    _database.CloseDatabase();
                    _database.Dispose();
                    return BadRequest(errors);
                }

                EmployeeDepartmentByID employeeDepartmentByID;
                EmployeePositionsUpdateByID employeePositionsUpdateByID;

                employeeDepartmentByID = new EmployeeDepartmentByID();
                employeeDepartmentByID.OA_EmployeeDepartmentID = oaEmployeeDepartment.ID;
                employeeDepartmentByID.Comment = oaEmployeeDepartment.Comment;
                employeeDepartmentByID.Name = oaEmployeeDepartment.Name;
                employeeDepartmentByID.ParentID = oaEmployeeDepartment.ParentID;
                employeeDepartmentByID.ParentName = oaEmployeeDepartment.ParentName;

                System.Data.DataTable dataTableEmployeePositionTitle = oaEmployeeDepartment.GetDataTableEmployeePositionTitle();
                // This check only skips an empty table; with zero rows the loop below would not
                // run anyway.
                if (dataTableEmployeePositionTitle.Rows.Count > 0)
                {
                    for (i = 0; i < dataTableEmployeePositionTitle.Rows.Count; i++)
                    {
                        employeePositionsUpdateByID = new EmployeePositionsUpdateByID();
                        // The direct int cast needs a non-null integer in the column, because a
                        // DBNull value throws InvalidCastException and lands in the catch block.
                        // Name instead goes through Tools.NullValue with "" as its second
                        // argument.
                        employeePositionsUpdateByID.OA_EmployeePositionTitleID = (int)dataTableEmployeePositionTitle.Rows[i]["OA_EmployeePositionTitleID"];
                        employeePositionsUpdateByID.Name = OAWebAPI.Controllers.Tools.NullValue(dataTableEmployeePositionTitle.Rows[i]["Name"], "");
                        employeeDepartmentByID.EmployeePosition.Add(employeePositionsUpdateByID);
                    }
                }
                oaEmployeeDepartment.Dispose();
                _database.CloseDatabase();
                _database.Dispose();

                // Returning the object itself lets ActionResult<EmployeeDepartmentByID> wrap it as
                // a 200 response.
                return employeeDepartmentByID;
            }
            else
            {
                // Connect failed, so no business object exists yet and only the database is
                // closed.
                errors = tools.CombineErrors(_database, _firstTokenUsed);
                _database.CloseDatabase();
                _database.Dispose();
                return BadRequest(errors);
            }
        }
        catch (System.Exception ex)
        {
            tools.AddError(_database, -1, ex.Message, "", "", "GetEmployeeDepartmentByIDController", "PostItem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            errors = tools.CombineErrors(_database, _firstTokenUsed);
            _database.CloseDatabase();
            _database.Dispose();
            return BadRequest(errors);
        }

    }
}
