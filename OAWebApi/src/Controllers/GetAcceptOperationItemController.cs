/*
 * Handles a POST that builds a single accept-operation item row from the request, without loading
 * any existing record, and returns that row serialized as a string. After LogOn.Connect succeeds,
 * AddNew(db) starts a new AcceptOperation, and the header values the request supplies are set on
 * it before its item table is touched. The row is returned as 200 only if db holds no errors.
 * Every other outcome reaches the shared tail at the end, which returns the combined errors as
 * 400.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using OA_BusinessObject;
using System.Data.SqlClient;
using System.Data;
using OAWebAPI.Controllers;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetAcceptOperationItemController : ControllerBase
    {
        private readonly ILogger<GetAcceptOperationItemController> _logger;

        // Constructor with dependency injection
        public GetAcceptOperationItemController(ILogger<GetAcceptOperationItemController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetAcceptOperationItem(GetAcceptOperationItemAdd GetAcceptOperationItem)
        {
            DataBase db;
            string Server = "";
            string DB = "";
            string Token = "";
            string Error;
            string sWSName = "";
            string Item = "";
            int Sln;
            DateTime dtSln = DateTime.MinValue;
            List<Error> errors = new List<Error>();
            db = new DataBase();
            OA_BusinessObject.AcceptOperation AcceptOperations = new OA_BusinessObject.AcceptOperation();
            Tools tools = new Tools();
            DataRow drNewRow;
            LogOn logOn = new LogOn();

            try
            {
                if (logOn.Connect(GetAcceptOperationItem.Token, ref db, ref Token))
                {
                 
                    // Prepares the object as a new record on this db; no save call follows
                    // anywhere in this method.
                    AcceptOperations.AddNew(db);
                    //at first,setting main parameters
                    if (GetAcceptOperationItem.DocumentDate != null)
                        AcceptOperations.DocumentDate = GetAcceptOperationItem.DocumentDate.Value;

                    if (GetAcceptOperationItem.CostCentreName != null)
                        AcceptOperations.CostCentreName = GetAcceptOperationItem.CostCentreName;

                    if (GetAcceptOperationItem.OA_CostCentreID != null)
                        AcceptOperations.OA_CostCentreID = GetAcceptOperationItem.OA_CostCentreID.Value;

                    if (GetAcceptOperationItem.Currency != null)
                        AcceptOperations.Currency = GetAcceptOperationItem.Currency;

                    if (GetAcceptOperationItem.OA_CurrenciesID != null)
                        AcceptOperations.OA_CurrenciesID = GetAcceptOperationItem.OA_CurrenciesID.Value;

                    if (GetAcceptOperationItem.IsRateFixed != null)
                        AcceptOperations.IsRateFixed = GetAcceptOperationItem.IsRateFixed.Value;

                    if (GetAcceptOperationItem.Rate != null)
                        AcceptOperations.Rate = (double)GetAcceptOperationItem.Rate.Value;



                    DataTable dt = AcceptOperations.GetDataTableItems();
                    // Clearing the table and then adding one new row leaves exactly that row, so i
                    // below is 0, and the request values are written into it column by column.
                    dt.Clear();

                    drNewRow = dt.NewRow();
                    dt.Rows.Add(drNewRow);
                    int i = dt.Rows.Count - 1;

                    if (GetAcceptOperationItem.OA_ItemsID != null)
                        dt.Rows[i]["OA_ItemsID"] = GetAcceptOperationItem.OA_ItemsID;

                    if (GetAcceptOperationItem.Unit != null)
                        dt.Rows[i]["Unit"] = GetAcceptOperationItem.Unit;

                    if (GetAcceptOperationItem.OA_StockUnitsID != null)
                        dt.Rows[i]["OA_StockUnitsID"] = GetAcceptOperationItem.OA_StockUnitsID;

                    if (GetAcceptOperationItem.Quantity != null)
                        dt.Rows[i]["Quantity"] = GetAcceptOperationItem.Quantity;

                    if (GetAcceptOperationItem.Price != null)
                        dt.Rows[i]["Price"] = GetAcceptOperationItem.Price;

                  
                    // Any error recorded on db up to this point skips the success branch and falls
                    // through to the error tail below.
                    if (db.ErrorsCount() == 0)
                    {
                        //Converting the dataset
                        ListResult listResults = new ListResult();
                        // The one-row table is serialized to a string by ListResult, and the
                        // ListResult is disposed right after.
                        Item = listResults.GetListResult(1, dt);
                        listResults.Dispose();
                        listResults = null;
                        if (dt != null)
                            dt = null;
                        AcceptOperations.Dispose();

                        db.CloseDatabase();

                        db.Dispose();

                        return Ok(Item);
                    }

                    AcceptOperations.Dispose();
                }
            }
            catch (Exception ex)
            {
                tools.AddError(db, -1, ex.Message, "", "", "GetAcceptOperationItemsController", "PostGetAcceptOperationItem", "JaldaDorWebService", "JaldaDor"); ;
            }

            // Shared error tail, reached after a refused token, recorded db errors or an
            // exception: errors are combined from db and Token, resources are released, and 400 is
            // returned.
            errors = tools.CombineErrors(db, Token);
            AcceptOperations.Dispose();

            db.CloseDatabase();

            db.Dispose();
            return BadRequest(errors);
        }
    }
}
