/*
 * Serves a POST endpoint for returns from customers. LogOn.Connect resolves the token, a new
 * ReturnFromCustomer document is started on SystemDB, and the non-null request fields fill its
 * header and items DataTable, with the request's receiver fields stored as the document's buyer.
 * When SystemDB holds no errors, ListResult.GetListResultWithTotalVATExciseAmount yields the 200
 * body from the item count and the table. Failed logon, recorded errors and exceptions all end in
 * a 400 body from Tools.CombineErrors, after SystemDB is closed and disposed.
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
    /// Under [ApiController], model-binding failures on the body receive a framework 400 before
    /// this action executes.
    /// </summary>
    [Route("api/[controller]")] // api/GetReturnFromCustomerOperationItemsInfo
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetReturnFromCustomerOperationItemsInfoController : ControllerBase
    {
        private readonly ILogger<GetReturnFromCustomerOperationItemsInfoController> _logger;


        public GetReturnFromCustomerOperationItemsInfoController(ILogger<GetReturnFromCustomerOperationItemsInfoController> logger)
        {
            this._logger = logger;
        }

        [HttpPost] // api/GetReturnFromCustomerOperationItemsInfo
        public async Task<ActionResult<string>> PostGetReturnFromCustomerOperationItemsInfo([FromBody] Models.GetReturnFromCustomerOperationItemsInfoInput Input)
        {
            DataBase SystemDB;
            string CompanyDBName = "";
            string ListOpItems = "";
            int i;
            List<Models.Error> Errors = new List<Models.Error>();
            // Created outside the try so that every later path, including the catch, has a
            // SystemDB to record errors on and close.
            SystemDB = new DataBase();
            ReturnFromCustomer ObjOpr = new ReturnFromCustomer();
            Tools Tool = new Tools();
            DataRow Row;
            LogOn Logon = new LogOn();
            // A false Connect leaves the document untouched and routes to the error response;
            // CompanyDBName and SystemDB come back through ref.
            try
            {
                //contex Connect
                if (Logon.Connect(Input.Token, ref SystemDB, ref CompanyDBName))
                {
                    //save document header
                    ObjOpr.AddNew(SystemDB);
                    if (Input.DocumentDate != null)
                    {
                        ObjOpr.DocumentDate = (DateTime)Input.DocumentDate;
                    }
                    // ReceiverCode and ReceiverID from the request map onto BuyerCode and BuyerID;
                    // absent values leave what AddNew set.
                    if (Input.ReceiverCode != null)
                    {
                        ObjOpr.BuyerCode = Input.ReceiverCode;
                    }
                    if (Input.ReceiverID != null)
                    {
                        ObjOpr.BuyerID = (int)Input.ReceiverID;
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

                    DataTable OperationItems;
                    OperationItems = ObjOpr.GetDataTableItems();
                    // Clearing keeps the columns but removes prior rows, so each request item
                    // contributes exactly one row.
                    OperationItems.Clear();
                    //save items
                    for (i = 0; i < Input.Items.Count; i++)
                    {
                        // A skipped null field leaves its column at its default, DBNull unless the
                        // table sets DefaultValue; an unknown column name throws
                        // ArgumentException, which goes to the catch.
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
                        // Three items give a count of 3 and a three-row table; an empty Items list
                        // gives 0 and an empty table.
                        ListOpItems = listResult.GetListResultWithTotalVATExciseAmount(Input.Items.Count, OperationItems);
                        listResult.Dispose();
                        listResult = null;
                        if (OperationItems != null)
                        { OperationItems = null; }

                        // The return here bypasses the shared cleanup after the catch, so it is
                        // done in place.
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
                // Passes the exception message, code -1, SystemDB and this controller's and
                // method's names to Tool.AddError.
                Tool.AddError(SystemDB, -1, XCp.Message, "", "", "GetReturnFromCustomerOperationItemsInfoController", "PostGetReturnFromCustomerOperationItemsInfo", "JaldaDorWebService", "JaldaDor",
                                ErrorTypeENUM.ErrorType_Error);
            }//try catch

            // Reached on a false Connect, on errors counted in SystemDB, or after an exception;
            // CombineErrors uses SystemDB and CompanyDBName.
            Errors = Tool.CombineErrors(SystemDB, CompanyDBName);

            ObjOpr.Dispose();
            SystemDB.CloseDatabase();
            SystemDB.Dispose();

            return BadRequest(Errors);
        }//PostGetReturnFromCustomerOperationItemsInfo
    }//class controller
}//namespace
