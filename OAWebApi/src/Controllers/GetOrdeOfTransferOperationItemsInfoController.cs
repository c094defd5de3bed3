/*
 * Answers a POST with the item lines of an order of transfer between two cost centres, built from
 * the header and lines the request sends. LogOn.Connect accepts the token and prepares the
 * DataBase handle shared by the new OrdersOfTransfers document, Tools and the error merge. The
 * source and target cost centres are copied when sent, and each line becomes a table row with
 * item, unit and quantity. ListResult returns the table as a string with a total amount instead of
 * VAT and excise totals. A failed login, a thrown exception or errors left on DB give a 400 with
 * the combined error list.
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
    public class GetOrdeOfTransferOperationItemsInfoController : ControllerBase
    {

        private readonly ILogger<GetOrdeOfTransferOperationItemsInfoController> _logger;

        public GetOrdeOfTransferOperationItemsInfoController(ILogger<GetOrdeOfTransferOperationItemsInfoController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetOrderOfTransferOperationItemsInfo(GetOrderOfTransferOperationItemsInfoInput Input)
        {
            DataBase DB;
            string ErrorStr = "";
            string Res = "";

            Tools T;
            int i;

            List<Error> Errors = new List<Error>();

            DB = new DataBase();
            OrdersOfTransfers OrderOfTransfer = new OrdersOfTransfers();
            T = new Tools();
            DataRow NewDataRow;
            LogOn LogOn = new LogOn();


            try
            {

                // If Connect returns false, nothing below runs. The response is built from
                // ErrorStr and DB at the end.
                if (LogOn.Connect(Input.Token, ref DB, ref ErrorStr))
                {
                    OrderOfTransfer.AddNew(DB);

                    //**************************************************************************************************************************************
                    //Дата документа
                    //**************************************************************************************************************************************
                    if (Input.DocumentDate.HasValue)
                    {
                        OrderOfTransfer.DocumentDate = Input.DocumentDate.Value;
                    }
                    //**************************************************************************************************************************************


                    //**************************************************************************************************************************************
                    //Реквизиты шапки
                    //**************************************************************************************************************************************
                    if (Input.CostCentreFrom != null)
                    {
                        // The source centre pairs CostCentreFrom with OA_CostCentreID, and the
                        // target pairs CostCentreTo with ToOA_CostCentreID. Each field is copied
                        // only when sent.
                        OrderOfTransfer.CostCentreFrom = Input.CostCentreFrom;
                    }
                    if (Input.OA_CostCentreID.HasValue)
                    {
                        OrderOfTransfer.OA_CostCentreID = Input.OA_CostCentreID.Value;
                    }

                    if (Input.CostCentreTo != null)
                    {
                        OrderOfTransfer.CostCentreTo = Input.CostCentreTo;
                    }
                    if (Input.ToOA_CostCentreID.HasValue)
                    {
                        OrderOfTransfer.ToOA_CostCentreID = Input.ToOA_CostCentreID.Value;
                    }
                    //**************************************************************************************************************************************


                    //**************************************************************************************************************************************
                    //Табличная часть
                    //**************************************************************************************************************************************
                    DataTable items = OrderOfTransfer.GetDataTableItems();
                    // Clearing first makes the table hold only the posted lines. For example, two
                    // lines give two rows and a count of 2 passed to ListResult.
                    items.Clear();

                    for (i = 0; i < Input.Items.Count; i++)
                    {
                        // Unset columns keep the table's default for the row, DBNull unless a
                        // DefaultValue is set. No price is written for these lines.
                        NewDataRow = items.NewRow();

                        if (Input.Items[i].OA_ItemsID.HasValue)
                        {
                            NewDataRow["OA_ItemsID"] = Input.Items[i].OA_ItemsID;
                        }
                        if (Input.Items[i].Unit != null)
                        {
                            NewDataRow["Unit"] = Input.Items[i].Unit;
                        }
                        if (Input.Items[i].OA_StockUnitsID.HasValue)
                        {
                            NewDataRow["OA_StockUnitsID"] = Input.Items[i].OA_StockUnitsID;
                        }
                        if (Input.Items[i].Quantity.HasValue)
                        {
                            NewDataRow["Quantity"] = Input.Items[i].Quantity;
                        }
                        
                        items.Rows.Add(NewDataRow);
                    }
                    //**************************************************************************************************************************************

                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult deserializer = new ListResult();

                        // GetListResultWithTotalAmount is used here, while the accept and
                        // inventory endpoints call GetListResultWithTotalVATExciseAmount.
                        Res = deserializer.GetListResultWithTotalAmount(Input.Items.Count, items);

                        deserializer.Dispose();
                        deserializer = null;

                        if (items != null)
                        {
                            items = null;
                        }

                        OrderOfTransfer.Dispose();
                        DB.CloseDatabase();
                        // The document and DB are released before returning, because this return
                        // skips the cleanup at the end of the method.
                        DB.Dispose();

                        return Ok(Res);
                    }

                    OrderOfTransfer.Dispose();
                }
            }
            catch (Exception exception)
            {
                // The message is stored on DB with the given class and method name strings, so
                // CombineErrors includes it in the 400 response.
                T.AddError(DB, -1, exception.Message, "", "", "GetOrderOfTransferOperationItemsInfoController", "PostGetOrderOfTransferOperationItemsInfo", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            Errors = T.CombineErrors(DB, ErrorStr);

            // This shared tail runs after a failed Connect, after a caught exception, and after
            // the errors-present branch above.
            OrderOfTransfer.Dispose();
            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }
    }
}
