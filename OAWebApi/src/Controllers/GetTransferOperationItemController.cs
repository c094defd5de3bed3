/*
 * Handles a POST to api/GetTransferOperationItem. It opens a database session from the request
 * token, starts a new transfer operation, copies the supplied header fields onto it and builds one
 * item row from the supplied item fields. If the session opens and DB holds no errors, ListResult
 * turns that row into a string, which is returned with 200. Otherwise the errors gathered on DB
 * are combined and returned with 400. The operation object and the database are disposed before
 * either response is sent.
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
    public class GetTransferOperationItemController : ControllerBase
    {
        private readonly ILogger<GetTransferOperationItemController> _logger;
        public GetTransferOperationItemController(ILogger<GetTransferOperationItemController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetTransferOperationItem(GetTransferOperationItemAdd GetTransferOperationItem)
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
            OA_BusinessObject.TransferOperation cl = new OA_BusinessObject.TransferOperation();
            Tools classTools = new Tools();
            LogOn obLogOn = new LogOn();
            try
            {
                // Connect gets the token and may replace DB and set UserName through its ref
                // parameters. If it returns false, no operation is built and control falls through
                // to the error response, where UserName may still be empty.
                if (obLogOn.Connect(GetTransferOperationItem.Token, ref DB, ref UserName))
                {
                    // The operation is put into new-record mode against DB before any field is
                    // assigned. Fields that the request leaves null keep whatever value AddNew
                    // gave them.
                    cl.AddNew(DB);
                    // A nullable request field is copied only when present, so an omitted field
                    // never overwrites the default. The casts on the date and the IDs are reached
                    // only after their null check, so they cannot throw for a missing value.
                    if (GetTransferOperationItem.DocumentDate != null)
                    {
                        cl.DocumentDate = (DateTime)GetTransferOperationItem.DocumentDate;
                    }
                    if (GetTransferOperationItem.CostCentreFrom != null)
                    {
                        cl.CostCentreFrom = GetTransferOperationItem.CostCentreFrom;
                    }
                    if (GetTransferOperationItem.OA_CostCentreID != null)
                    {
                        cl.OA_CostCentreID = (int)GetTransferOperationItem.OA_CostCentreID;
                    }

                    if (GetTransferOperationItem.CostCentreTo != null)
                    {
                        cl.CostCentreTo = GetTransferOperationItem.CostCentreTo;
                    }
                    if (GetTransferOperationItem.ToOA_CostCentreID != null)
                    {
                        cl.ToOA_CostCentreID = (int)GetTransferOperationItem.ToOA_CostCentreID;
                    }

                    if (GetTransferOperationItem.SalePriceType != null)
                    {
                        cl.SalePriceType = GetTransferOperationItem.SalePriceType;
                    }
                    if (GetTransferOperationItem.OA_SalePriceTypesID != null)
                    {
                        cl.OA_SalePriceTypesID = (int)GetTransferOperationItem.OA_SalePriceTypesID;
                    }

                    // The operation's item table is emptied first, so the response carries exactly
                    // the one row built from this request.
                    var tableItems = cl.GetDataTableItems();
                    tableItems.Clear();
                    var newItemRow = tableItems.NewRow();
                    tableItems.Rows.Add(newItemRow);
                    // After Clear and a single Add, Rows.Count is 1, so i is 0 and every column
                    // write below targets the new row.
                    int i = tableItems.Rows.Count - 1;
                    // Item columns are set only for values present in the request. Untouched
                    // columns keep the DataRow default for that column, which is DBNull unless the
                    // table defines a DefaultValue.
                    if (GetTransferOperationItem.OA_ItemsID != null)
                    {
                        tableItems.Rows[i]["OA_ItemsID"] = GetTransferOperationItem.OA_ItemsID;
                    }
                    if (GetTransferOperationItem.Unit != null)
                    {
                        tableItems.Rows[i]["Unit"] = GetTransferOperationItem.Unit;
                    }
                    if (GetTransferOperationItem.OA_StockUnitsID != null)
                    {
                        tableItems.Rows[i]["OA_StockUnitsID"] = GetTransferOperationItem.OA_StockUnitsID;
                    }
                    if (GetTransferOperationItem.Quantity != null)
                    {
                        tableItems.Rows[i]["Quantity"] = GetTransferOperationItem.Quantity;
                    }
                    if (GetTransferOperationItem.Price != null)
                    {
                        tableItems.Rows[i]["Price"] = GetTransferOperationItem.Price;
                    }
                    // Success requires DB to hold no errors at this point. Otherwise the code
                    // skips to the error response, which returns the errors already recorded.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // The count 1 matches the single row in tableItems. The string returned by
                        // ListResult becomes the 200 response body.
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
                // The exception message is stored on DB as an error with code -1, so that
                // CombineErrors below can gather it with any errors recorded earlier.
                classTools.AddError(DB, -1, ex.Message, "", "", "GetTransferOperationItemsController", "PostGetTransferOperationItem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Reached in three cases: Connect returned false, DB held errors, or an exception was
            // caught. The combined error list for this user becomes the 400 body.
            listResult = (List<Error>)classTools.CombineErrors(DB, UserName);
            cl.Dispose();
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(listResult);
        }
    }
}
