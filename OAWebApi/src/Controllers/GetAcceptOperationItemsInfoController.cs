/*
 * Answers a POST with the item lines of an accept operation, built from the header and lines the
 * request sends. LogOn.Connect accepts the token and prepares the DataBase handle that the new
 * AcceptOperation, Tools and the error merge all share. Header fields and item columns are copied
 * only where the request carries them. The filled item table then goes to ListResult, which
 * returns a string with VAT and excise totals. A failed login, a thrown exception or errors left
 * on DB all end in a 400 carrying the combined error list.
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
    /// <summary>
    /// Routed at api/GetAcceptOperationItemsInfo. With ApiController, Input is bound from the
    /// request body, and a model that fails validation gets a 400 before the action runs.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetAcceptOperationItemsInfoController : ControllerBase
    {

        private readonly ILogger<GetAcceptOperationItemsInfoController> _logger;

        public GetAcceptOperationItemsInfoController(ILogger<GetAcceptOperationItemsInfoController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns 200 with the ListResult string only when login succeeds and DB reports no errors
        /// after the document is filled. Every other path reaches the shared tail and returns 400
        /// with a list of Error.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostGetAcceptOperationItemsInfo(GetAcceptOperationItemsInfoInput Input)
        {
            DataBase DB;
            string ErrorStr = "";
            string Res = "";

            Tools T;
            int i;

            List<Error> Errors = new List<Error>();

            // DB, the document and T are created before the try, so the catch and the cleanup at
            // the end can use them even when Connect fails or throws.
            DB = new DataBase();
            OA_BusinessObject.AcceptOperation AcceptOperation = new OA_BusinessObject.AcceptOperation();
            T = new Tools();
            DataRow NewDataRow;
            LogOn LogOn = new LogOn();


            try
            {

                // On failure the body is skipped, and ErrorStr, as Connect leaves it through the
                // ref parameter, is merged into the 400 response.
                if (LogOn.Connect(Input.Token, ref DB, ref ErrorStr))
                {
                    AcceptOperation.AddNew(DB);

                    //**************************************************************************************************************************************
                    //Дата документа
                    //**************************************************************************************************************************************
                    if (Input.DocumentDate.HasValue)
                    {
                        // Each header value is copied only when sent. An omitted field keeps
                        // whatever the new document holds after AddNew instead of being
                        // overwritten with null or zero.
                        AcceptOperation.DocumentDate = Input.DocumentDate.Value;
                    }
                    //**************************************************************************************************************************************


                    //**************************************************************************************************************************************
                    //Реквизиты шапки
                    //**************************************************************************************************************************************
                    if (Input.CostCentreName != null)
                    {
                        AcceptOperation.CostCentreName = Input.CostCentreName;
                    }
                    if (Input.OA_CostCentreID.HasValue)
                    {
                        AcceptOperation.OA_CostCentreID = Input.OA_CostCentreID.Value;
                    }

                    if (Input.Currency != null)
                    {
                        AcceptOperation.Currency = Input.Currency;
                    }
                    if (Input.OA_CurrenciesID.HasValue)
                    {
                        AcceptOperation.OA_CurrenciesID = Input.OA_CurrenciesID.Value;
                    }

                    if (Input.IsRateFixed.HasValue)
                    {
                        AcceptOperation.IsRateFixed = Input.IsRateFixed.Value;
                    }
                    if (Input.Rate.HasValue)
                    {
                        AcceptOperation.Rate = (double)Input.Rate.Value;
                    }
                    //**************************************************************************************************************************************



                    //**************************************************************************************************************************************
                    //Табличная часть
                    //**************************************************************************************************************************************
                    DataTable items = AcceptOperation.GetDataTableItems();
                    // Clear empties any rows the new document's table already holds, so it ends
                    // with exactly one row per posted line. For example, three posted lines give
                    // three rows and a count of 3 passed below.
                    items.Clear();

                    for (i = 0; i < Input.Items.Count; i++)
                    {
                        // NewRow gives a detached row with every column at its default, which is
                        // DBNull unless the column sets a DefaultValue. A field the line omits
                        // therefore stays empty for that row.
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
                        if (Input.Items[i].Price.HasValue)
                        {
                            NewDataRow["Price"] = Input.Items[i].Price;
                        }

                        items.Rows.Add(NewDataRow);
                    }
                    //**************************************************************************************************************************************

                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult deserializer = new ListResult();

                        Res = deserializer.GetListResultWithTotalVATExciseAmount(Input.Items.Count, items);

                        deserializer.Dispose();
                        deserializer = null;

                        if (items != null)
                        {
                            items = null;
                        }

                        AcceptOperation.Dispose();
                        // The success path closes and disposes DB itself because it returns before
                        // the shared cleanup below.
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(Res);
                    }

                    AcceptOperation.Dispose();
                }
            }
            catch (Exception exception)
            {
                // The exception message is recorded on DB so that CombineErrors returns it
                // together with any other errors.
                T.AddError(DB, -1, exception.Message, "", "", "GetAcceptOperationItemsInfoController", "PostGetAcceptOperationItemsInfo", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            Errors = T.CombineErrors(DB, ErrorStr);

            AcceptOperation.Dispose();
            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }
    }
}
