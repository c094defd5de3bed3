/*
 * Serves a POST endpoint that resolves the request token through LogOn.Connect, starts a new
 * OrdersFromByuers document on SystemDB, and fills its header and items DataTable from the
 * request, writing each field only when the request supplies it. If SystemDB holds no errors,
 * ListResult turns the item count and the table into the string returned with 200. A false
 * Connect, recorded errors or any exception lead instead to a 400 whose body comes from
 * Tools.CombineErrors. Both exits close and dispose SystemDB first.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;


namespace OAWebAPI.Controllers
{
    /// <summary>
    /// With [ApiController], a body that fails model binding gets a 400 from the framework before
    /// this action runs.
    /// </summary>
    [Route("api/[controller]")] // api/GetOrderFromBuyerOperationItemsInfo
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetOrderFromBuyerOperationItemsInfoController : ControllerBase
    {
        private readonly ILogger<GetOrderFromBuyerOperationItemsInfoController> _logger;


        public GetOrderFromBuyerOperationItemsInfoController(ILogger<GetOrderFromBuyerOperationItemsInfoController> logger)
        {
            this._logger = logger;
        }

        [HttpPost] // api/GetOrderFromBuyerOperationItemsInfo
        public async Task<ActionResult<string>> PostGetOrderFromBuyerOperationItemsInfo([FromBody] Models.GetOrderFromBuyerOperationItemsInfoInput Input)
        {
            DataBase SystemDB;
            string CompanyDBName = "";
            string ListOpItems = "";
            int i;
            List<Models.Error> Errors = new List<Models.Error>();
            // Created before the try so that the catch and the shared cleanup always have an
            // instance, even if Connect throws.
            SystemDB = new DataBase();
            OrdersFromByuers ObjOpr = new OrdersFromByuers();
            Tools Tool = new Tools();
            DataRow Row;
            LogOn Logon = new LogOn();
            // Connect may replace SystemDB and set CompanyDBName through ref; when it returns
            // false, nothing in the block runs and the method goes straight to the error response.
            try
            {
                //contex Connect
                if (Logon.Connect(Input.Token, ref SystemDB, ref CompanyDBName))
                {
                    //save document header
                    ObjOpr.AddNew(SystemDB);
                    // A header value is copied only when present, so an omitted field keeps what
                    // AddNew left; each cast unwraps a nullable that has already been checked for
                    // null.
                    if (Input.DocumentDate != null)
                    {
                        ObjOpr.DocumentDate = (DateTime)Input.DocumentDate;
                    }
                    if (Input.BuyerCode != null)
                    {
                        ObjOpr.BuyerCode = Input.BuyerCode;
                    }
                    if (Input.BuyerID != null)
                    {
                        ObjOpr.BuyerID = (int)Input.BuyerID;
                    }
                    if (Input.CostCentreName != null)
                    {
                        ObjOpr.CostCentreName = Input.CostCentreName;
                    }
                    if (Input.OA_CostCentreID != null)
                    {
                        ObjOpr.OA_CostCentreID = (int)Input.OA_CostCentreID;
                    }
                    if (Input.Currency != null)
                    {
                        ObjOpr.Currency = Input.Currency;
                    }
                    if (Input.OA_CurrenciesID != null)
                    {
                        ObjOpr.OA_CurrenciesID = (int)Input.OA_CurrenciesID;
                    }
                    if (Input.IsRateFixed != null)
                    {
                        ObjOpr.IsRateFixed = (bool)Input.IsRateFixed;
                    }
                    if (Input.Rate != null)
                    {
                        ObjOpr.Rate = (double)Input.Rate;
                    }
                    if (Input.SalePriceType != null)
                    {
                        ObjOpr.SalePriceType = Input.SalePriceType;
                    }
                    if (Input.OA_SalePriceTypesID != null)
                    {
                        ObjOpr.OA_SalePriceTypesID = (int)Input.OA_SalePriceTypesID;
                    }

                    DataTable OperationItems;
                    // Clear drops any rows already in the table but keeps its columns, so the
                    // table ends with exactly one row per request item.
                    OperationItems = ObjOpr.GetDataTableItems();
                    OperationItems.Clear();
                    //save items
                    for (i = 0; i < Input.Items.Count; i++)
                    {
                        // Columns left unset keep their default, which is DBNull unless the table
                        // defines a DefaultValue; a column name the table lacks makes the indexer
                        // throw ArgumentException, which the catch handles.
                        Row = OperationItems.NewRow();
                        if (Input.Items[i].OA_ItemsID != null)
                        {
                            Row["OA_ItemsID"] = Input.Items[i].OA_ItemsID;
                        }

                        if (Input.Items[i].Unit != null)
                        {
                            Row["Unit"] = Input.Items[i].Unit;
                        }
                        if (Input.Items[i].OA_StockUnitsID != null)
                        {
                            Row["OA_StockUnitsID"] = Input.Items[i].OA_StockUnitsID;
                        }
                        if (Input.Items[i].Quantity != null)
                        {
                            Row["Quantity"] = Input.Items[i].Quantity;
                        }
                        if (Input.Items[i].Price != null)
                        {
                            Row["Price"] = Input.Items[i].Price;
                        }

                        OperationItems.Rows.Add(Row);
                    }//for                   

                    if (SystemDB.ErrorsCount() == 0)
                    {
                        OAWebAPI.ListResult listResult = new OAWebAPI.ListResult();
                        // For a request with three items, 3 is passed along with a table of three
                        // rows; with no items, 0 and an empty table are passed.
                        ListOpItems = listResult.GetListResultWithTotalVATExciseAmount(Input.Items.Count, OperationItems);
                        listResult.Dispose();
                        listResult = null;
                        if (OperationItems != null)
                        { OperationItems = null; }

                        // Cleanup runs here as well, because returning from inside the try skips
                        // the shared cleanup after the catch.
                        ObjOpr.Dispose();
                        SystemDB.CloseDatabase();
                        SystemDB.Dispose();

                        return Ok(ListOpItems);
                    }//if                    
                    ObjOpr.Dispose();
                }//if Auth Login
            }
            catch (Exception XCp)
            {
                // The exception message is passed to Tool.AddError with SystemDB, code -1 and this
                // controller's and method's names, before CombineErrors runs.
                Tool.AddError(SystemDB, -1, XCp.Message, "", "", "GetOrderFromBuyerOperationItemsInfoController", "PostGetOrderFromBuyerOperationItemsInfo", "JaldaDorWebService", "JaldaDor",
                                ErrorTypeENUM.ErrorType_Error);
            }//try catch

            // Reached after a false Connect, after SystemDB reported errors, or after an
            // exception; CombineErrors reads SystemDB and CompanyDBName to build the 400 body.
            Errors = Tool.CombineErrors(SystemDB, CompanyDBName);

            ObjOpr.Dispose();
            SystemDB.CloseDatabase();
            SystemDB.Dispose();

            return BadRequest(Errors);
        }//PostGetOrderFromBuyerOperationItemsInfo
    }//class controller
}//namespace
