/*
 * Fills in one supply operation item line from partial request data and returns it serialised as a
 * string. After LogOn.Connect authenticates the token, a new SupplyOperation is started with
 * AddNew. Only the header and item fields present in the request are set, on the operation and on
 * a single fresh row of its item table. If no errors are recorded on oaBase by then, ListResult
 * turns the table into the returned string. Otherwise, or when login fails or an exception occurs,
 * the combined errors come back as BadRequest, and every exit disposes the business object and
 * closes the connection.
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
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{

    /// <summary>
    /// Routed as api/GetSupplyOperationItem, and the endpoint accepts POST only.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetSupplyOperationItemController : ControllerBase
    {
        private readonly ILogger<GetSupplyOperationItemController> _logger;

        public GetSupplyOperationItemController(ILogger<GetSupplyOperationItemController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Nullable request fields act as optional: each is copied only when it is not null, so an
        /// omitted value keeps whatever AddNew or the table defaults left in place.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostGetSupplyOperationItem(GetSupplyOperationItemAdd GetSupplyOperationItem)
        {
            DataBase oaBase;
            string sQuery = "", sResult = "", sUser = "";
            int i;
            DateTime DateValue = DateTime.MinValue;
            List<Error> errors = new List<Error>();
            oaBase = new DataBase();
            OA_BusinessObject.SupplyOperation so = new OA_BusinessObject.SupplyOperation();

            Tools tool = new Tools();
            System.Data.DataRow dRow;
            LogOn logOn = new LogOn();
            try
            {
                if (logOn.Connect(GetSupplyOperationItem.Token, ref oaBase, ref sUser))
                {
                    // AddNew prepares so as a new operation on this connection. No save or update
                    // call follows in this method.
                    so.AddNew(oaBase);

                    // The explicit casts unwrap the nullable request values once the null check
                    // has passed.
                    if (GetSupplyOperationItem.DocumentDate != null)
                        so.DocumentDate = (DateTime)GetSupplyOperationItem.DocumentDate;
                    if (GetSupplyOperationItem.BuyerCode != null)
                        so.BuyerCode = GetSupplyOperationItem.BuyerCode;
                    if (GetSupplyOperationItem.BuyerID != null)
                        so.BuyerID = (int)GetSupplyOperationItem.BuyerID;
                    if (GetSupplyOperationItem.CostCentreName != null)
                        so.CostCentreName = (string)GetSupplyOperationItem.CostCentreName;
                    if (GetSupplyOperationItem.OA_CostCentreID != null)
                        so.OA_CostCentreID = (int)GetSupplyOperationItem.OA_CostCentreID;
                    if (GetSupplyOperationItem.Currency != null)
                        so.Currency = GetSupplyOperationItem.Currency;
                    if (GetSupplyOperationItem.OA_CurrenciesID != null)
                        so.OA_CurrenciesID = (int)GetSupplyOperationItem.OA_CurrenciesID;
                    if (GetSupplyOperationItem.IsRateFixed != null)
                        so.IsRateFixed =(bool)GetSupplyOperationItem.IsRateFixed;
                    if (GetSupplyOperationItem.Rate != null)
                        so.Rate = (double) GetSupplyOperationItem.Rate;
                    if (GetSupplyOperationItem.SalePriceType != null)
                        so.SalePriceType = GetSupplyOperationItem.SalePriceType;
                    if (GetSupplyOperationItem.OA_SalePriceTypesID != null)
                        so.OA_SalePriceTypesID= (int)GetSupplyOperationItem.OA_SalePriceTypesID;

                    // The table is cleared and given one new row, so Rows.Count is 1 and i is 0.
                    // The request's item fields all go into that single row.
                    System.Data.DataTable dTable = so.GetDataTableItems();
                    dTable.Clear();
                    dRow = dTable.NewRow();
                    dTable.Rows.Add(dRow);
                    i = dTable.Rows.Count-1;
                    if (GetSupplyOperationItem.OA_ItemsID != null)
                        dTable.Rows[i]["OA_ItemsID"] = GetSupplyOperationItem.OA_ItemsID;
                    if (GetSupplyOperationItem.Quantity != null)
                        dTable.Rows[i]["Quantity"] = GetSupplyOperationItem.Quantity;
                    if (GetSupplyOperationItem.ItemCode != null)
                        dTable.Rows[i]["Code"] = GetSupplyOperationItem.ItemCode;
                    if (GetSupplyOperationItem.Unit != null)
                        dTable.Rows[i]["Unit"] = GetSupplyOperationItem.Unit;
                    if (GetSupplyOperationItem.OA_StockUnitsID != null)
                        dTable.Rows[i]["OA_StockUnitsID"] = GetSupplyOperationItem.OA_StockUnitsID;
                    if (GetSupplyOperationItem.Price != null)
                        dTable.Rows[i]["Price"] = GetSupplyOperationItem.Price;
                    // ErrorsCount reads the errors recorded on oaBase during the steps above, and
                    // zero means the row can be returned.
                    if (oaBase.ErrorsCount() == 0)
                    {          
                            ListResult listResult = new ListResult();
                            // GetListResult is given 1 and the table, and the string it returns is
                            // sent back in the 200 reply.
                            sResult = listResult.GetListResult(1, dTable);
                            listResult.Dispose();
                            listResult = null;
                        if (dTable != null)
                            dTable = null;
                            so.Dispose();
                            oaBase.CloseDatabase();
                            oaBase.Dispose();

                            return Ok(sResult);
                    }
                    else
                    {
                        errors = tool.CombineErrors(oaBase, sUser);
                        so.Dispose();
                        oaBase.CloseDatabase();
                        oaBase.Dispose();
                        return BadRequest(errors);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded on oaBase so that the shared error reply below
                // includes it.
                tool.AddError(oaBase, -1, ex.Message, "", "", "GetSupplyOperationItemsController", "PostGetSupplyOperationItem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // This point is reached after an exception or when Connect returns false, because the
            // success and error branches inside the try both return.
            errors = tool.CombineErrors(oaBase, sUser);
            so.Dispose();
            oaBase.CloseDatabase();
            oaBase.Dispose();
            return BadRequest(errors);
        }
    }
}
