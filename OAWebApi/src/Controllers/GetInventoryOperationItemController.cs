/*
 * Exposes a POST endpoint that builds one inventory-operation item row from the request and
 * returns it as a list-result string. After LogOn.Connect succeeds, a new InventoryOperation is
 * started with AddNew and the request's header values are copied onto it. The operation's items
 * table is then cleared and given one fresh row filled from the request's item fields. Every
 * request field is optional: a field is written only when it is non-null, so a null field leaves
 * the current value on the operation or row in place. ListResult serializes the table, and errors
 * or exceptions produce a 400.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers;

[Route("api/[controller]")]
[ApiController]
[ApiExplorerSettings(GroupName = "Menegerial accounting")]
public class GetInventoryOperationItemController : ControllerBase
{
    private readonly ILogger<GetInventoryOperationItemController> _logger;

    public GetInventoryOperationItemController(ILogger<GetInventoryOperationItemController> logger)
    {
        _logger = logger;
    }

    [HttpPost]
    public async Task<ActionResult<string>> PostGetInventoryOperationItem(OAWebAPI.Models.GetInventoryOperationItemInput GetInventoryOperationItem)
    {
        OA_BusinessObject.DataBase _database;
        string _cultureName = "";
        string _firstTokenUsed = "";
        string _serverName = "";
        string _databaseName = "";
        DateTime _lastUpdateDateCache = DateTime.MinValue;

        List<OAWebAPI.Models.Error>? errors = null;

        _database = new OA_BusinessObject.DataBase();
        // This object is created outside the try block so that the Dispose call on the shared
        // error path below can reach it.
        var inventoryOperation = new OA_BusinessObject.InventoryOperation();
        var tools = new OAWebAPI.Controllers.Tools();
        var logOn = new OAWebAPI.Controllers.LogOn();
        try
        {
            if (logOn.Connect(GetInventoryOperationItem.Token, ref _database, ref _firstTokenUsed) == true)
            {
                // AddNew runs with the connected database first, and the header fields are set on
                // the operation afterwards.
                inventoryOperation.AddNew(_database);
                // Each nullable request value is cast to its plain type only inside its null
                // check, so a missing value never reaches the cast.
                if(GetInventoryOperationItem.DocumentDate != null) 
                {
                    inventoryOperation.DocumentDate  = (DateTime)GetInventoryOperationItem.DocumentDate;
                }
                if(GetInventoryOperationItem.CostCentreName != null) 
                {
                    inventoryOperation.CostCentreName = GetInventoryOperationItem.CostCentreName;
                }
                // Cost centre, currency and sale price type can each arrive as both a name and an
                // ID. When both are sent, both setters run, name first.
                if(GetInventoryOperationItem.OA_CostCentreID != null) 
                {
                    inventoryOperation.OA_CostCentreID =(int)GetInventoryOperationItem.OA_CostCentreID;
                }
                if(GetInventoryOperationItem.Currency != null) 
                {
                    inventoryOperation.Currency = GetInventoryOperationItem.Currency;
                }
                if(GetInventoryOperationItem.OA_CurrenciesID != null) 
                {
                    inventoryOperation.OA_CurrenciesID =(int)GetInventoryOperationItem.OA_CurrenciesID;
                }
                if(GetInventoryOperationItem.IsRateFixed != null) 
                {
                    inventoryOperation.IsRateFixed =(bool)GetInventoryOperationItem.IsRateFixed;
                }
                if(GetInventoryOperationItem.Rate != null) 
                {
                    inventoryOperation.Rate =(double)GetInventoryOperationItem.Rate;
                }
                if(GetInventoryOperationItem.SalePriceType != null) 
                {
                    inventoryOperation.SalePriceType = GetInventoryOperationItem.SalePriceType;
                }
                if(GetInventoryOperationItem.OA_SalePriceTypesID != null) 
                {
                    inventoryOperation.OA_SalePriceTypesID =(int)GetInventoryOperationItem.OA_SalePriceTypesID;
                }

                System.Data.DataTable dataTableItems = inventoryOperation.GetDataTableItems();

                // Clear drops any rows the items table already holds, so the result contains only
                // the row added next.
                dataTableItems.Clear();

                System.Data.DataRow newRow = dataTableItems.NewRow();
                dataTableItems.Rows.Add(newRow);
                // After the Clear and a single Add, Rows.Count is 1, so itemIndex is always 0.
                int itemIndex = dataTableItems.Rows.Count - 1;

                if(GetInventoryOperationItem.InventoryNumber != null)
                {
                    // These column names, including the ones with spaces, have to match the table
                    // returned by GetDataTableItems. An unknown name makes the DataRow indexer
                    // throw ArgumentException, which the catch block records.
                    dataTableItems.Rows[itemIndex]["Inventory number"] = GetInventoryOperationItem.InventoryNumber;
                }

                // Code takes precedence: OA_ItemsID is written only when Code is null, so a
                // request carrying both sends the ID nowhere.
                if(GetInventoryOperationItem.Code != null)
                {
                    dataTableItems.Rows[itemIndex]["Code"] = GetInventoryOperationItem.Code;
                }
                else if(GetInventoryOperationItem.OA_ItemsID != null)
                {
                    dataTableItems.Rows[itemIndex]["OA_ItemsID"] = GetInventoryOperationItem.OA_ItemsID;
                }

                if(GetInventoryOperationItem.ActualStockBalanceUnit != null)
                {
                    dataTableItems.Rows[itemIndex]["Actual stock balance unit"] = GetInventoryOperationItem.ActualStockBalanceUnit;
                }
                if(GetInventoryOperationItem.OA_StockUnitsIDActualStockUnit != null)
                {
                    dataTableItems.Rows[itemIndex]["OA_StockUnitsIDActualStockUnit"] = GetInventoryOperationItem.OA_StockUnitsIDActualStockUnit;
                }
                if(GetInventoryOperationItem.ActualStockBalance != null)
                {
                    dataTableItems.Rows[itemIndex]["Actual stock balance"] = GetInventoryOperationItem.ActualStockBalance;
                }
                if(GetInventoryOperationItem.Price != null)
                {
                    dataTableItems.Rows[itemIndex]["Price"] = GetInventoryOperationItem.Price;
                }

                // Errors raised by AddNew or the setters show up only in this count, and a nonzero
                // count skips to the error path.
                if (_database.ErrorsCount() == 0)
                {
                    ListResult _listResult = new ListResult();
                    // The count passed is the literal 1 for the single row, with no page size or
                    // page number.
                    string _returnValue = _listResult.GetListResult(1, dataTableItems);
                    _listResult.Dispose(); _listResult = null;
                    if (dataTableItems != null) 
                    {
                        dataTableItems = null;
                    }

                    inventoryOperation.Dispose();
                    _database.CloseDatabase();
                    _database.Dispose();

                    return Ok(_returnValue);
                }
                inventoryOperation.Dispose();
            }
        }
        catch (System.Exception ex)
        {
            tools.AddError(_database, -1, ex.Message, "", "", "GetInventoryOperationItemsController", "PostGetInventoryOperationItem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
        }

        // This is reached after a failed Connect, after database errors, or after an exception was
        // recorded.
        errors = tools.CombineErrors(_database, _firstTokenUsed);
        inventoryOperation.Dispose();
        _database.CloseDatabase();
        _database.Dispose();
        return BadRequest(errors);
    }
}
