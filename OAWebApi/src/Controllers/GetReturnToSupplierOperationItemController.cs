/*
 * Builds a preview of a single return-to-supplier line item from request values, without loading
 * an existing transaction. After LogOn.Connect opens a session, AddNew starts a fresh
 * ReturnToSupplier and the header fields given in the request are set on it. The object's item
 * DataTable is then cut down to one new row filled from the request. If no errors were recorded on
 * the DataBase, ListResult.GetListResult serializes that table and the result is returned as a 200
 * string. Every other outcome falls through to a shared tail that returns the combined errors as a
 * 400.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json.Serialization;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OA_BusinessObject;
using System.Data;
using System.Diagnostics.Metrics;
using Microsoft.OpenApi.Models;
using Microsoft.AspNetCore.Http.HttpResults;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Routed at api/GetReturnToSupplierOperationItem and grouped with the other "Menegerial
    /// accounting" endpoints.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetReturnToSupplierOperationItemController : ControllerBase
    {
        private readonly ILogger<GetReturnToSupplierOperationItemController> _logger;

        public GetReturnToSupplierOperationItemController(ILogger<GetReturnToSupplierOperationItemController> logger)
        {
            _logger = logger;
        }

        // POST: api/<GetReturnToSupplierOperationItemController>
        [HttpPost]
        public async Task<ActionResult<String>> PostGetReturnToSupplierOperationItem(OAWebAPI.Models.GetReturnToSupplierOperationItemAdd GetReturnToSupplierOperationItem)
        {
            DataBase Data;
            string sResult = "", StringResult = "", UserName = "";
            int i, OA_ManagerialEntriesID;
            DateTime TempDate = DateTime.MinValue;
            List<OAWebAPI.Models.Error> error = new List<OAWebAPI.Models.Error>();

            Data = new DataBase();
            // Created before the try so the shared error tail at the end can dispose it on every
            // failure path.
            OA_BusinessObject.ReturnToSupplier returnToSupplier = new OA_BusinessObject.ReturnToSupplier();
            OAWebAPI.Controllers.Tools tools = new OAWebAPI.Controllers.Tools();
            System.Data.DataRow newRow;
            OAWebAPI.Controllers.LogOn _logOn = new OAWebAPI.Controllers.LogOn();
            try
            {
                // When Connect returns false, nothing else in this block runs and control goes
                // straight to the error tail.
                if (_logOn.Connect(GetReturnToSupplierOperationItem.Token, ref Data, ref UserName))
                {
                    returnToSupplier.AddNew(Data);
                    // The request fields are nullable and each is copied only when supplied, so an
                    // omitted field keeps the value present on the new transaction after AddNew.
                    if (GetReturnToSupplierOperationItem.DocumentDate != null)
                        returnToSupplier.DocumentDate = (DateTime)GetReturnToSupplierOperationItem.DocumentDate;
                    if (GetReturnToSupplierOperationItem.CostCentreName != null)
                        returnToSupplier.CostCentreName = GetReturnToSupplierOperationItem.CostCentreName;
                    if (GetReturnToSupplierOperationItem.OA_CostCentreID!=null)
                        returnToSupplier.OA_CostCentreID = (int)GetReturnToSupplierOperationItem.OA_CostCentreID;
                    if (GetReturnToSupplierOperationItem.Currency != null)
                        returnToSupplier.Currency = GetReturnToSupplierOperationItem.Currency;
                    if (GetReturnToSupplierOperationItem.OA_CurrenciesID != null)
                        returnToSupplier.OA_CurrenciesID = (int)GetReturnToSupplierOperationItem.OA_CurrenciesID;
                    if (GetReturnToSupplierOperationItem.IsRateFixed != null)
                        returnToSupplier.IsRateFixed = (bool)GetReturnToSupplierOperationItem.IsRateFixed;
                    if (GetReturnToSupplierOperationItem.Rate != null)
                        returnToSupplier.Rate = (double)GetReturnToSupplierOperationItem.Rate;

                    // Clear drops any rows the new transaction's table already held, so the result
                    // has exactly one row; with one row added, i is Rows.Count - 1 = 0.
                    DataTable items= returnToSupplier.GetDataTableItems();
                    items.Clear();
                    newRow = items.NewRow();
                    items.Rows.Add(newRow);
                    i=items.Rows.Count-1;

                    // Item columns follow the same rule as the header: only supplied values are
                    // written. A cell left unset keeps the column default from NewRow, which is
                    // DBNull unless the table defines one.
                    if (GetReturnToSupplierOperationItem.OA_ItemsID != null)
                        items.Rows[i]["OA_ItemsID"] = GetReturnToSupplierOperationItem.OA_ItemsID;
                    if (GetReturnToSupplierOperationItem.Unit != null)
                        items.Rows[i]["Unit"] = GetReturnToSupplierOperationItem.Unit;
                    if (GetReturnToSupplierOperationItem.OA_StockUnitsID != null)
                        items.Rows[i]["OA_StockUnitsID"] = GetReturnToSupplierOperationItem.OA_StockUnitsID;
                    if (GetReturnToSupplierOperationItem.Quantity != null)
                        items.Rows[i]["Quantity"] = GetReturnToSupplierOperationItem.Quantity;
                    if (GetReturnToSupplierOperationItem.Price != null)
                        items.Rows[i]["Price"] = GetReturnToSupplierOperationItem.Price;
                    // ErrorsCount counts the errors recorded on Data during the steps above. Any
                    // nonzero count skips the success branch, and the errors are reported below.
                    if (Data.ErrorsCount()==0)
                    {
                        OAWebAPI.ListResult listResult = new ListResult();
                        // Serializes the one-row table into the string that becomes the whole 200
                        // response body.
                        sResult = listResult.GetListResult(1,  items);
                        listResult.Dispose();
                        listResult = null;
                        if (items != null)
                            items = null;

                        returnToSupplier.Dispose();
                        Data.CloseDatabase();
                        Data.Dispose();
                        return Ok(sResult);
                    }
                    returnToSupplier.Dispose();

                }
            }
            catch (Exception ex)
            {
                // Records the exception message on Data with code -1, so the tail below reports it
                // together with any earlier errors.
                tools.AddError(Data, -1, ex.Message, "", "", "GetReturnToSupplierOperationItemsController", "PostGetReturnToSupplierOperationItem", "JaldaDorWebService", "JaldaDor");
                
            }
            // Shared tail for a failed logon, recorded errors or an exception. The errors are
            // combined with the user name and returned as a 400 after the business object and the
            // database are released.
            error = tools.CombineErrors(Data, UserName);
            returnToSupplier.Dispose();
            Data.CloseDatabase();
            Data.Dispose();
            return BadRequest(error);

        }


    }


}
