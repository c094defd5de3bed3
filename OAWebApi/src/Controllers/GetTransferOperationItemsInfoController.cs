/*
 * Builds an items summary for a transfer between two cost centres from a POST body holding a
 * token, header fields and item rows. The token goes through LogOn, the request data is loaded
 * into a fresh TransferOperation, and ListResult serialises that operation's items table with a
 * total amount. No Update call is made, so only the items table is read back. The DataBase made
 * for this request is shared by the logon, the business object and Tools, so every error ends up
 * there, and CombineErrors turns those errors into the 400 body. Both exits close and dispose that
 * DataBase.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Models;
using Microsoft.Extensions.Primitives;
using System.Data;
using Microsoft.AspNetCore.Http.HttpResults;
using System.ServiceModel.Channels;
using OAWebAPI;
using System.Text.Json;
using System.Text.Encodings.Web;
using System.Resources;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetTransferOperationItemsInfoController : ControllerBase
    {
        private readonly ILogger<GetTransferOperationItemsInfoController> _logger;

        public GetTransferOperationItemsInfoController(ILogger<GetTransferOperationItemsInfoController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetTransferOperationItemsInfo(GetTransferOperationItemsInfoInput Input)
        {
            DataBase TheData;
            string Token = "";
            string transactinListAsJson = "";
            int TotalPages = 0;
            DateTime EndPeriod = DateTime.MinValue;
            List<Error> ErrorList = new List<Error>();

            TheData = new DataBase();
            OA_BusinessObject.TransferOperation TheTransferOperation = new OA_BusinessObject.TransferOperation();
            Tools TheTools = new Tools();

            try
            {
                LogOn TheLogOn = new LogOn();
                // Connect checks Input.Token against TheData and writes a value into Token, which
                // CombineErrors takes later. A false result skips straight to the 400 path with
                // the errors TheData holds.
                if (TheLogOn.Connect(Input.Token, ref TheData, ref Token))
                {
                    // AddNew ties the new operation to the connected TheData. Each header field
                    // below is overwritten only when the caller supplied it, so a null input keeps
                    // what AddNew set.
                    TheTransferOperation.AddNew(TheData);

                    if (Input.DocumentDate != null) { TheTransferOperation.DocumentDate = (DateTime)Input.DocumentDate; }
                    if (Input.CostCentreFrom != null) { TheTransferOperation.CostCentreFrom = Input.CostCentreFrom; }
                    if (Input.OA_CostCentreID != null) { TheTransferOperation.OA_CostCentreID = (int)Input.OA_CostCentreID; }
                    if (Input.CostCentreTo != null) { TheTransferOperation.CostCentreTo = Input.CostCentreTo; }
                    if (Input.ToOA_CostCentreID != null) { TheTransferOperation.ToOA_CostCentreID = (int)Input.ToOA_CostCentreID; }

                    DataTable TheDataTable = TheTransferOperation.GetDataTableItems();
                    // Clearing drops any rows the table already holds, so the result reflects only
                    // this request's items.
                    TheDataTable.Clear();

                    // Adds one new row per request item, in request order. An empty list leaves
                    // the table empty and the result is still built. A null Items list throws
                    // here, and the catch turns it into a 400 error.
                    for (int I = 0; I < Input.Items.Count; I++)
                    {
                        DataRow TheDataRow = TheDataTable.NewRow();
                        int RowID = TheDataTable.Rows.Count - 1;

                        // Null item fields are left unset, so that column keeps the NewRow default
                        // for the row.
                        if (Input.Items[I].OA_ItemsID != null) { TheDataRow["OA_ItemsID"] = Input.Items[I].OA_ItemsID; }
                        if (Input.Items[I].Unit != null) { TheDataRow["Unit"] = Input.Items[I].Unit; }
                        if (Input.Items[I].OA_StockUnitsID != null) { TheDataRow["OA_StockUnitsID"] = Input.Items[I].OA_StockUnitsID; }
                        if (Input.Items[I].Quantity != null) { TheDataRow["Quantity"] = Input.Items[I].Quantity; }
                        if (Input.Items[I].Price != null) { TheDataRow["Price"] = Input.Items[I].Price; }

                        TheDataTable.Rows.Add(TheDataRow);
                    }

                    // Any error TheData holds at this point, from the calls above, sends the
                    // request to the 400 path instead.
                    if (TheData.ErrorsCount() == 0)
                    {
                        ListResult TheListResult = new ListResult();
                        // Input.Items.Count is passed along with the table, so 3 items give 3 rows
                        // and a count of 3.
                        transactinListAsJson = TheListResult.GetListResultWithTotalAmount(Input.Items.Count, TheDataTable);
                        TheListResult.Dispose();
                        TheListResult = null;
                        if (TheDataTable != null) { TheDataTable = null; }
                        TheTransferOperation.Dispose();
                        TheData.CloseDatabase();
                        TheData.Dispose();
                        return Ok(transactinListAsJson);
                    }
                    TheTransferOperation.Dispose();
                }
            }
            catch (Exception Ex) { TheTools.AddError(TheData, -1, Ex.Message, "", "", "GetTransferOperationItemsInfoController", "PostGetTransferOperationItemsInfo", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error); }
            // Errors from a failed logon, a non-zero error count or a caught exception all arrive
            // here. An exception is stored with code -1 and its message.
            ErrorList = TheTools.CombineErrors(TheData, Token);
            TheTransferOperation.Dispose();
            TheData.CloseDatabase();
            TheData.Dispose();
            return BadRequest(ErrorList);
        }
    }
}
