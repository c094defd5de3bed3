/*
 * Answers a POST with the item lines of an inventory operation, built from the header and lines
 * the request sends. After LogOn.Connect accepts the token and prepares the shared DataBase
 * handle, a new InventoryOperation receives the header values sent, including the sale price type.
 * Each posted line becomes one table row holding inventory number, item, actual stock balance with
 * its unit, and price. If DB then reports no errors, ListResult turns the table into a string with
 * VAT and excise totals and 200 is returned. Every other outcome returns 400 with the errors
 * merged by Tools.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetInventoryOperationItemsInfoController : ControllerBase
    {

        private readonly ILogger<GetInventoryOperationItemsInfoController> _logger;

        public GetInventoryOperationItemsInfoController(ILogger<GetInventoryOperationItemsInfoController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetInventoryOperationItemsInfo(GetInventoryOperationItemsInfoInput Input)
        {
            DataBase DB;
            string ErrorStr = "";
            string Res = "";

            Tools T;
            int i;

            List<Error> Errors = new List<Error>();

            DB = new DataBase();
            InventoryOperation InventoryOperation = new InventoryOperation();
            T = new Tools();
            DataRow NewDataRow;
            LogOn LogOn = new LogOn();


            try
            {

                if (LogOn.Connect(Input.Token, ref DB, ref ErrorStr))
                {
                    // AddNew has to run against the connected DB before any header property or the
                    // item table is used.
                    InventoryOperation.AddNew(DB);

                    //**************************************************************************************************************************************
                    //Дата документа
                    //**************************************************************************************************************************************
                    if (Input.DocumentDate.HasValue)
                    {
                        InventoryOperation.DocumentDate = Input.DocumentDate.Value;
                    }
                    //**************************************************************************************************************************************


                    //**************************************************************************************************************************************
                    //Реквизиты шапки
                    //**************************************************************************************************************************************
                    if (Input.CostCentreName != null)
                    {
                        InventoryOperation.CostCentreName = Input.CostCentreName;
                    }
                    if (Input.OA_CostCentreID.HasValue)
                    {
                        InventoryOperation.OA_CostCentreID = Input.OA_CostCentreID.Value;
                    }

                    if (Input.Currency != null)
                    {
                        InventoryOperation.Currency = Input.Currency;
                    }
                    if (Input.OA_CurrenciesID.HasValue)
                    {
                        InventoryOperation.OA_CurrenciesID = Input.OA_CurrenciesID.Value;
                    }

                    if (Input.IsRateFixed.HasValue)
                    {
                        InventoryOperation.IsRateFixed = Input.IsRateFixed.Value;
                    }
                    if (Input.Rate.HasValue)
                    {
                        InventoryOperation.Rate = (double)Input.Rate.Value;
                    }

                    if (Input.SalePriceType != null)
                    {
                        // The sale price type can be sent by name, by OA_SalePriceTypesID, or
                        // both. When both are present, both setters run, the name first.
                        InventoryOperation.SalePriceType = Input.SalePriceType;
                    }
                    if (Input.OA_SalePriceTypesID.HasValue)
                    {
                        InventoryOperation.OA_SalePriceTypesID = Input.OA_SalePriceTypesID.Value;
                    }
                    //**************************************************************************************************************************************



                    //**************************************************************************************************************************************
                    //Табличная часть
                    //**************************************************************************************************************************************
                    DataTable items = InventoryOperation.GetDataTableItems();
                    items.Clear();

                    // A request whose Items is null throws NullReferenceException on Count here.
                    // The catch below turns that into a 400.
                    for (i = 0; i < Input.Items.Count; i++)
                    {
                        NewDataRow = items.NewRow();

                        // Both are written as the document save writes them: OA_ItemsID, written
                        // last, decides the item when the line sends both.
                        if (Input.Items[i].InventoryNumber != null)
                        {
                            // Column names with spaces must match the table's columns exactly. An
                            // unknown name makes the DataRow indexer throw ArgumentException,
                            // which ends in the catch.
                            NewDataRow["Inventory number"] = Input.Items[i].InventoryNumber;
                        }
                        if (Input.Items[i].OA_ItemsID.HasValue)
                        {
                            // The nullable is assigned only after its HasValue check, so the row
                            // receives the boxed underlying number, not a null.
                            NewDataRow["OA_ItemsID"] = Input.Items[i].OA_ItemsID;
                        }
                        if (Input.Items[i].ActualStockBalanceUnit != null)
                        {
                            NewDataRow["Actual stock balance unit"] = Input.Items[i].ActualStockBalanceUnit;
                        }
                        if (Input.Items[i].OA_StockUnitsIDActualStockUnit.HasValue)
                        {
                            NewDataRow["OA_StockUnitsIDActualStockUnit"] = Input.Items[i].OA_StockUnitsIDActualStockUnit;
                        }
                        if (Input.Items[i].ActualStockBalance.HasValue)
                        {
                            NewDataRow["Actual stock balance"] = Input.Items[i].ActualStockBalance;
                        }
                        if (Input.Items[i].Price.HasValue)
                        {
                            NewDataRow["Price"] = Input.Items[i].Price;
                        }
                        
                        // The row joins the table only here. Rows stay in posted order, so row i
                        // of the result matches Items[i].
                        items.Rows.Add(NewDataRow);
                    }
                    //**************************************************************************************************************************************

                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult deserializer = new ListResult();

                        // Input.Items.Count equals the row count, because the table was cleared
                        // and one row was added per line.
                        Res = deserializer.GetListResultWithTotalVATExciseAmount(Input.Items.Count, items);

                        deserializer.Dispose();
                        deserializer = null;

                        if (items != null)
                        {
                            items = null;
                        }

                        InventoryOperation.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(Res);
                    }

                    // Reached when DB holds errors after filling. Control falls through to the
                    // error merge and the 400 below.
                    InventoryOperation.Dispose();
                }
            }
            catch (Exception exception)
            {
                T.AddError(DB, -1, exception.Message, "", "", "GetInventoryOperationItemsInfoController", "PostGetInventoryOperationItemsInfo", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // CombineErrors merges the errors held by DB with ErrorStr into the list returned with
            // the 400.
            Errors = T.CombineErrors(DB, ErrorStr);

            InventoryOperation.Dispose();
            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }
    }
}
