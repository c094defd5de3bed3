/*
 * Builds a single-line order from a buyer from request values and returns the string produced by
 * ListResult.GetListResult for that line. The token opens a database session, a new order object
 * is started with AddNew, and each non-null header value from the request is copied onto it. The
 * order's items table is then emptied and given one row filled from the request's item fields, and
 * that table goes to GetListResult. A failed logon, errors recorded on the database object, or an
 * exception fall through to a shared tail that returns 400 with the combined error list.
 */
using Microsoft.AspNetCore.Mvc;
using System.Data;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using System.Data.SqlServerCe;
using System.Reflection.Metadata;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using OAWebAPI.Models;
using System.Data.SqlClient;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/GetOrderFromByuerOperationItem.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetOrderFromByuerOperationItemController : ControllerBase
    {
        private readonly ILogger<GetOrderFromByuerOperationItemController> _logger;

        public GetOrderFromByuerOperationItemController(ILogger<GetOrderFromByuerOperationItemController> logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// The action returns a plain string on success rather than a model.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostGetOrderFromByuerOperationItem(OAWebAPI.Models.GetOrderFromByuerOperationItemAdd GetOrderFromByuerOperationItem)
        {
            OA_BusinessObject.DataBase myDataBase;
            string Results;
            string sOutData = "";
            string sQuery = "";
            string sConnection = "";
            string sSearch = "";
            int j = 0;
            DateTime dTemp = new DateTime();
            List<Error> myErrors = new List<Error>();
            myDataBase = new OA_BusinessObject.DataBase();
            // The order object is created outside the try block so the shared error tail at the
            // end can dispose it on every failure path.
            OA_BusinessObject.OrdersFromByuers orderfrombuyer = new OA_BusinessObject.OrdersFromByuers();
            Tools myTools = new Tools();
            LogOn mylogon = new LogOn();
            DataRow drNew;

            try
            {
                if (mylogon.Connect(GetOrderFromByuerOperationItem.Token, ref myDataBase, ref sConnection))
                {
                    // AddNew is called on the new object before any header property is set and
                    // before its items table is fetched.
                    orderfrombuyer.AddNew(myDataBase);
                    // Every header value is copied only when the request supplies it, so omitted
                    // fields keep whatever the new order already holds.
                    if (GetOrderFromByuerOperationItem.DocumentDate != null)
                        orderfrombuyer.DocumentDate = GetOrderFromByuerOperationItem.DocumentDate.Value;
                    if (GetOrderFromByuerOperationItem.BuyerCode != null)
                        orderfrombuyer.BuyerCode = GetOrderFromByuerOperationItem.BuyerCode;
                    if (GetOrderFromByuerOperationItem.BuyerID != null)
                        orderfrombuyer.BuyerID = GetOrderFromByuerOperationItem.BuyerID.Value;
                    if (GetOrderFromByuerOperationItem.CostCentreName != null)
                        orderfrombuyer.CostCentreName = GetOrderFromByuerOperationItem.CostCentreName;
                    if (GetOrderFromByuerOperationItem.OA_CostCentreID != null)
                        orderfrombuyer.OA_CostCentreID = GetOrderFromByuerOperationItem.OA_CostCentreID.Value;
                    if (GetOrderFromByuerOperationItem.Currency != null)
                        orderfrombuyer.Currency = GetOrderFromByuerOperationItem.Currency;
                    if (GetOrderFromByuerOperationItem.OA_CurrenciesID != null)
                        orderfrombuyer.OA_CurrenciesID = GetOrderFromByuerOperationItem.OA_CurrenciesID.Value;
                    if (GetOrderFromByuerOperationItem.IsRateFixed != null)
                        orderfrombuyer.IsRateFixed = GetOrderFromByuerOperationItem.IsRateFixed.Value;
                    if (GetOrderFromByuerOperationItem.Rate != null)
                        orderfrombuyer.Rate = Convert.ToDouble(GetOrderFromByuerOperationItem.Rate.Value);
                    if (GetOrderFromByuerOperationItem.SalePriceType != null)
                        orderfrombuyer.SalePriceType = GetOrderFromByuerOperationItem.SalePriceType;
                    if (GetOrderFromByuerOperationItem.OA_SalePriceTypesID != null)
                        orderfrombuyer.OA_SalePriceTypesID = GetOrderFromByuerOperationItem.OA_SalePriceTypesID.Value;
                    DataTable dtItems = orderfrombuyer.GetDataTableItems();
                    // Clearing first leaves the table with exactly one row after the add. For
                    // example, Count goes from 0 to 1, so insertNumber is 1 - 1 = 0.
                    dtItems.Clear();
                    drNew = dtItems.NewRow();
                    dtItems.Rows.Add(drNew);
                    int insertNumber = dtItems.Rows.Count - 1;

                    // Item columns not supplied in the request stay at the new row's column
                    // defaults.
                    if (GetOrderFromByuerOperationItem.OA_ItemsID != null)
                        dtItems.Rows[insertNumber]["OA_ItemsID"] = GetOrderFromByuerOperationItem.OA_ItemsID;
                    if (GetOrderFromByuerOperationItem.Unit != null)
                        dtItems.Rows[insertNumber]["Unit"] = GetOrderFromByuerOperationItem.Unit;
                    if (GetOrderFromByuerOperationItem.OA_StockUnitsID != null)
                        dtItems.Rows[insertNumber]["OA_StockUnitsID"] = GetOrderFromByuerOperationItem.OA_StockUnitsID;
                    if (GetOrderFromByuerOperationItem.Quantity != null)
                        dtItems.Rows[insertNumber]["Quantity"] = GetOrderFromByuerOperationItem.Quantity;
                    if (GetOrderFromByuerOperationItem.Price != null)
                        dtItems.Rows[insertNumber]["Price"] = GetOrderFromByuerOperationItem.Price;
                    // Any error already recorded on the database object skips the calculation and
                    // falls through to the error tail.
                    if (myDataBase.ErrorsCount() == 0)
                    {
                        // GetListResult is passed 1 and the one-row items table, and its string is
                        // returned as the 200 body.
                        ListResult myListResult = new ListResult();
                        // Call method GetListResult
                        Results = myListResult.GetListResult(1, dtItems);
                        myListResult.Dispose();
                        myListResult = null;
                        if (dtItems != null)
                        {
                            dtItems = null;
                        }
                        orderfrombuyer.Dispose();
                        myDataBase.CloseDatabase();
                        myDataBase.Dispose();
                        return Ok(Results);

                    }
                    // When errors were recorded, execution leaves the if block here and continues
                    // to the shared error tail below.
                    orderfrombuyer.Dispose();

                }
            }
            catch (Exception ex1)
            {
                // The exception is recorded on the database object as an Error-type entry with
                // code -1. The catch does not return, so the shared tail below builds the
                // response.
                myTools.AddError(myDataBase, -1, ex1.Message, "", "",
                "GetOrderFromByuerOperationItemsController", "PostGetOrderFromByuerOperationItem",
                "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }
            // This tail is reached after a failed logon, a non-zero error count, or a caught
            // exception, and it returns all recorded errors as a 400 response.
            myErrors = myTools.CombineErrors(myDataBase, sConnection);
            orderfrombuyer.Dispose();
            myDataBase.CloseDatabase();
            myDataBase.Dispose();
            return BadRequest(myErrors);
        }
    }
}
