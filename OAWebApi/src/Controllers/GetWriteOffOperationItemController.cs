/*
 * Handles a POST to api/GetWriteOffOperationItem. It opens a database session from the request
 * token, starts a new write-off operation and sets its date and cost centre from whichever fields
 * are supplied. It then builds a single item row from the item, unit and quantity fields. If DB
 * holds no errors, ListResult turns that row into the 200 response string. Otherwise the errors
 * gathered on DB are returned with 400, and the database is closed in both cases.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetWriteOffOperationItemController : ControllerBase
    {
        private readonly ILogger<GetWriteOffOperationItemController> _logger;
        public GetWriteOffOperationItemController(ILogger<GetWriteOffOperationItemController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetWriteOffOperationItem(GetWriteOffOperationItemAdd GetWriteOffOperationItem)
        {
            DataBase DB;
            string License = "";
            string UserName = "";
            string Message = "";
            string Result = "";
            int Count = 0;
            DateTime date = DateTime.MinValue;
            List<Error> listResult = new List<Error>();
            DB = new DataBase();
            OA_BusinessObject.WriteOffOperation cl = new OA_BusinessObject.WriteOffOperation();
            Tools classTools = new Tools();
            LogOn obLogOn = new LogOn();
            try
            {
                // A false result from Connect skips all building and goes to the error response.
                // On success, DB and UserName may have been replaced through ref.
                if (obLogOn.Connect(GetWriteOffOperationItem.Token, ref DB, ref UserName))
                {
                    // AddNew runs before the setters, so header fields missing from the request
                    // keep the values it prepared.
                    cl.AddNew(DB);
                    // Each header value is copied only when non-null. Each cast runs only after
                    // its null check has passed.
                    if (GetWriteOffOperationItem.DocumentDate != null)
                    {
                        cl.DocumentDate = (DateTime)GetWriteOffOperationItem.DocumentDate;
                    }
                    if (GetWriteOffOperationItem.CostCentre != null)
                    {
                        cl.CostCentre = GetWriteOffOperationItem.CostCentre;
                    }
                    if (GetWriteOffOperationItem.OA_CostCentreID != null)
                    {
                        cl.OA_CostCentreID = (int)GetWriteOffOperationItem.OA_CostCentreID;
                    }

                    // Clearing the item table before adding one row means the response describes
                    // only this request's item, whatever rows the table held before.
                    var tableItems = cl.GetDataTableItems();
                    tableItems.Clear();
                    var newItemRow = tableItems.NewRow();
                    tableItems.Rows.Add(newItemRow);
                    // With one row added to an empty table, i is 1 - 1 = 0.
                    int i = tableItems.Rows.Count - 1;
                    // Only supplied values are written. Any column not written keeps its DataRow
                    // default, usually DBNull.
                    if (GetWriteOffOperationItem.OA_ItemsID != null)
                    {
                        tableItems.Rows[i]["OA_ItemsID"] = GetWriteOffOperationItem.OA_ItemsID;
                    }
                    if (GetWriteOffOperationItem.Unit != null)
                    {
                        tableItems.Rows[i]["Unit"] = GetWriteOffOperationItem.Unit;
                    }
                    if (GetWriteOffOperationItem.OA_StockUnitsID != null)
                    {
                        tableItems.Rows[i]["OA_StockUnitsID"] = GetWriteOffOperationItem.OA_StockUnitsID;
                    }
                    if (GetWriteOffOperationItem.Quantity != null)
                    {
                        tableItems.Rows[i]["Quantity"] = GetWriteOffOperationItem.Quantity;
                    }
                    // Any error present on DB at this point sends the request to the 400 path
                    // instead of returning the row.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // The count 1 is passed because exactly one row is in tableItems.
                        Message = lr.GetListResult(1, tableItems);
                        lr.Dispose();
                        lr = null;
                        if (tableItems != null)
                        {
                            tableItems = null;
                        }

                        cl.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Message);
                    }
                    cl.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The caught exception is recorded on DB with code -1, so that CombineErrors below
                // can return it.
                classTools.AddError(DB, -1, ex.Message, "", "", "GetWriteOffOperationItemsController", "PostGetWriteOffOperationItem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Covers a failed Connect, errors on DB, and caught exceptions alike. The combined
            // list is sent as the 400 body.
            listResult = (List<Error>)classTools.CombineErrors(DB, UserName);
            cl.Dispose();
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(listResult);
        }
    }
}
