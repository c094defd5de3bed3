/*
 * Handles creating, changing and deleting order-of-transfer documents over HTTP. Each action
 * builds its own OA_BusinessObject.DataBase, passes the request token to LogOn.Connect, and then
 * works through an OrdersOfTransfers object. POST starts a new record, PUT loads one by
 * OA_TransactionsID, and DELETE removes one. On the POST and PUT paths, non-null header fields are
 * copied and item rows are written into the DataTable from GetDataTableItems before Update runs.
 * Success returns a ReturnID holding the key and its field name. Any failure goes to a 400 listing
 * the errors gathered on DB by Tools.CombineErrors, and every return path closes and disposes DB
 * first.
 */
using Microsoft.AspNetCore.Mvc;
using System.Data;
using System.Text.Json;
using System.Text.Json.Serialization;

using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Order of transfer management
    /// </summary>
    [ApiController]
    [Route("api/[controller]")]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class OrderOfTransferController : ControllerBase
    {
        private readonly ILogger<OrderOfTransferController> _logger;

        /// <summary>
        /// The logger is supplied by ASP.NET Core dependency injection when the controller is
        /// created for a request.
        /// </summary>
        public OrderOfTransferController(ILogger<OrderOfTransferController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Adds new order of transfer document
        /// </summary>
        /// <returns>New order of transfer document primary key ID</returns>
        /// <response code="200">New order of transfer document primary key ID</response>
        /// <response code="400">If the ID is null</response>  
        [HttpPost]
        public async Task<ActionResult> PostOrderOfTransfer(OrderOfTransferInputAdd orderOfTransfer)
        {
            OA_BusinessObject.DataBase DB;
            string IPAddress = "", HostName = "", OSUserName = "";
            int OA_EventLogID;
            DateTime EventTime = new DateTime();
            // Filled only on a failure path, from the errors recorded on DB.
            List<Error> errors = new List<Error>();

            // A fresh DataBase is made for each request, and Connect gets it by ref, so nothing is
            // shared between requests.
            DB = new OA_BusinessObject.DataBase();
            Tools t = new Tools();
            LogOn lg = new LogOn();
            try
            {
                // Connect uses the request token to prepare DB and fill OSUserName, which
                // CombineErrors uses later. A false result skips straight to the shared failure
                // exit, which returns whatever errors are recorded on DB.
                if (lg.Connect(orderOfTransfer.Token, ref DB, ref OSUserName))
                {
                    OA_BusinessObject.OrdersOfTransfers OrderOfTransfer = new OA_BusinessObject.OrdersOfTransfers();

                    // AddNew binds the object to DB as a new record. The values set below are
                    // written only when Update runs.
                    OrderOfTransfer.AddNew(DB);

                    // Each field is copied only when the request supplies it, so omitted JSON
                    // properties keep the object's own defaults. Nullable values are cast only
                    // after the null check, so the casts cannot throw.
                    if (orderOfTransfer.CostCentreFrom != null) OrderOfTransfer.CostCentreFrom = orderOfTransfer.CostCentreFrom;
                    if (orderOfTransfer.CostCentreTo != null) OrderOfTransfer.CostCentreTo = orderOfTransfer.CostCentreTo;
                    if (orderOfTransfer.DocumentComment != null) OrderOfTransfer.DocumentComment = orderOfTransfer.DocumentComment;
                    if (orderOfTransfer.DocumentDate != null) OrderOfTransfer.DocumentDate = (DateTime)orderOfTransfer.DocumentDate;
                    if (orderOfTransfer.DocumentNumber != null) OrderOfTransfer.TransactionDocumentNumber = orderOfTransfer.DocumentNumber;
                    if (orderOfTransfer.OA_CostCentreID != null) OrderOfTransfer.OA_CostCentreID = (Int32)orderOfTransfer.OA_CostCentreID;
                    if (orderOfTransfer.ToOA_CostCentreID != null) OrderOfTransfer.ToOA_CostCentreID = (Int32)orderOfTransfer.ToOA_CostCentreID;
                    if (orderOfTransfer.OA_SalePriceTypesID != null) OrderOfTransfer.OA_SalePriceTypesID = (int)orderOfTransfer.OA_SalePriceTypesID;
                    if (orderOfTransfer.SalePriceType != null) OrderOfTransfer.SalePriceType = orderOfTransfer.SalePriceType;
                    if (orderOfTransfer.OA_StatusID != null) OrderOfTransfer.OA_StatusID = (int)orderOfTransfer.OA_StatusID;
                    if (orderOfTransfer.Status != null) OrderOfTransfer.Status = orderOfTransfer.Status;

                    // Item rows are written into the table that GetDataTableItems returns. Clear
                    // drops any rows it already holds, so the new document carries only the items
                    // in this request.
                    DataTable dt = OrderOfTransfer.GetDataTableItems();
                    dt.Clear();

                    // An empty list saves a document with no items. A null list throws on Count
                    // and ends in the catch block as a 400.
                    if (orderOfTransfer.OrderOfTransferItems.Count > 0)
                    {
                        for (int i = 0; i < orderOfTransfer.OrderOfTransferItems.Count; i++)
                        {
                            DataRow dr = dt.NewRow();
                            dt.Rows.Add(dr);
                            // The row is added first and its index is then taken as the last one,
                            // so the values go onto the row just added. With two items, the rows
                            // are 0 and 1.
                            int iRow = dt.Rows.Count - 1;
                            // Columns are addressed by their DataTable names, some with spaces. A
                            // name the table lacks throws ArgumentException and ends in the catch
                            // block. Columns skipped for null input keep the table's default
                            // value.
                            if (orderOfTransfer.OrderOfTransferItems[i].Code != null) dt.Rows[iRow]["Code"] = orderOfTransfer.OrderOfTransferItems[i].Code;
                            if (orderOfTransfer.OrderOfTransferItems[i].OA_ItemsID != null) dt.Rows[iRow]["OA_ItemsID"] = orderOfTransfer.OrderOfTransferItems[i].OA_ItemsID;
                            if (orderOfTransfer.OrderOfTransferItems[i].Quantity != null) dt.Rows[iRow]["Quantity"] = orderOfTransfer.OrderOfTransferItems[i].Quantity;
                            if (orderOfTransfer.OrderOfTransferItems[i].Unit != null) dt.Rows[iRow]["Unit"] = orderOfTransfer.OrderOfTransferItems[i].Unit;
                            if (orderOfTransfer.OrderOfTransferItems[i].OA_StockUnitsID != null) dt.Rows[iRow]["OA_StockUnitsID"] = orderOfTransfer.OrderOfTransferItems[i].OA_StockUnitsID;
                            if (orderOfTransfer.OrderOfTransferItems[i].Price != null) dt.Rows[iRow]["Price"] = orderOfTransfer.OrderOfTransferItems[i].Price;
                            if (orderOfTransfer.OrderOfTransferItems[i].Amount != null) dt.Rows[iRow]["Amount"] = orderOfTransfer.OrderOfTransferItems[i].Amount;
                            if (orderOfTransfer.OrderOfTransferItems[i].QuantityInRegisterUnit != null) dt.Rows[iRow]["Quantity in register unit"] = orderOfTransfer.OrderOfTransferItems[i].QuantityInRegisterUnit;
                            if (orderOfTransfer.OrderOfTransferItems[i].RegisterParentAccount != null) dt.Rows[iRow]["Register parent account"] = orderOfTransfer.OrderOfTransferItems[i].RegisterParentAccount;
                            if (orderOfTransfer.OrderOfTransferItems[i].CostCentreFrom != null) dt.Rows[iRow]["Cost centre from"] = orderOfTransfer.OrderOfTransferItems[i].CostCentreFrom;
                            if (orderOfTransfer.OrderOfTransferItems[i].OA_CostCentreID != null) dt.Rows[iRow]["OA_CostCentreID"] = orderOfTransfer.OrderOfTransferItems[i].OA_CostCentreID;
                            if (orderOfTransfer.OrderOfTransferItems[i].CostCentreTo != null) dt.Rows[iRow]["Cost centre to"] = orderOfTransfer.OrderOfTransferItems[i].CostCentreTo;
                            if (orderOfTransfer.OrderOfTransferItems[i].ToOA_CostCentreID != null) dt.Rows[iRow]["ToOA_CostCentreID"] = orderOfTransfer.OrderOfTransferItems[i].ToOA_CostCentreID;
                            if (orderOfTransfer.OrderOfTransferItems[i].Comment != null) dt.Rows[iRow]["Comment"] = orderOfTransfer.OrderOfTransferItems[i].Comment;
                        }
                    }

                    // Update saves the header and items, and a false result means errors were
                    // recorded on DB.
                    bool Success = OrderOfTransfer.Update();

                    if (Success)
                    {
                        // ID and IDFieldName are read from the object after the save, and both
                        // objects are released before the 200 response.
                        ReturnID r = new ReturnID();
                        r.ID = OrderOfTransfer.ID;
                        r.IDFieldName = OrderOfTransfer.IDFieldName;
                        OrderOfTransfer.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(r);
                    }
                    else
                    {
                        // A failed Update falls through to the shared failure exit below.
                        OrderOfTransfer.Dispose();
                        
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a null item list or an unknown column, is recorded as an
                // error on DB. It then appears in the CombineErrors output as a 400 rather than
                // leaving the action.
                t.AddError(DB, -1, ex.Message, "", "", "OrderOfTransfersController", "PostTransaction", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Shared failure exit, reached when Connect fails, Update fails or an exception is
            // caught.
            errors = t.CombineErrors(DB, OSUserName);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(errors);
        }

        /// <summary>
        /// Update order of transfer
        /// </summary>
        /// <returns>Order of transfer primary key ID</returns>
        /// <response code="200">Order of transfer primary key ID</response>
        /// <response code="400">If the item is null</response>  
        [HttpPut]
        public async Task<IActionResult> PutOrderOfTransfer(OrderOfTransferInputUpdate orderOfTransfer)
        {
            OA_BusinessObject.DataBase DB;
            string IPAddress = "", HostName = "", OSUserName = "";
            int OA_EventLogID;
            DateTime EventTime = new DateTime();
            List<Error> errors = new List<Error>();

            DB = new OA_BusinessObject.DataBase();
            Tools t = new Tools();
            LogOn lg = new LogOn();

            try
            {
                if (lg.Connect(orderOfTransfer.Token, ref DB, ref OSUserName))
                {
                    OA_BusinessObject.OrdersOfTransfers OrderOfTransfer = new OA_BusinessObject.OrdersOfTransfers();
                    // Loads the existing document into the object. When loading fails, the request
                    // ends at once with a 400 and nothing is changed.
                    bool Success = OrderOfTransfer.Get(orderOfTransfer.OA_TransactionsID, DB, false);
                    if (!Success)
                    {
                        errors = t.CombineErrors(DB, OSUserName);
                        OrderOfTransfer.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(errors);
                    }

                    // This is a partial update: only fields present in the request overwrite the
                    // loaded values, so a null field leaves the stored value as it is.
                    if (orderOfTransfer.CostCentreFrom != null) OrderOfTransfer.CostCentreFrom = orderOfTransfer.CostCentreFrom;
                    if (orderOfTransfer.CostCentreTo != null) OrderOfTransfer.CostCentreTo = orderOfTransfer.CostCentreTo;
                    if (orderOfTransfer.DocumentComment != null) OrderOfTransfer.DocumentComment = orderOfTransfer.DocumentComment;
                    if (orderOfTransfer.DocumentDate != null) OrderOfTransfer.DocumentDate = (DateTime)orderOfTransfer.DocumentDate;
                    if (orderOfTransfer.DocumentNumber != null) OrderOfTransfer.TransactionDocumentNumber = orderOfTransfer.DocumentNumber;
                    if (orderOfTransfer.OA_CostCentreID != null) OrderOfTransfer.OA_CostCentreID = (Int32)orderOfTransfer.OA_CostCentreID;
                    if (orderOfTransfer.OA_SalePriceTypesID != null) OrderOfTransfer.OA_SalePriceTypesID = (int)orderOfTransfer.OA_SalePriceTypesID;
                    if (orderOfTransfer.OA_StatusID != null) OrderOfTransfer.OA_StatusID = (int)orderOfTransfer.OA_StatusID;
                    if (orderOfTransfer.SalePriceType != null) OrderOfTransfer.SalePriceType = orderOfTransfer.SalePriceType;
                    if (orderOfTransfer.Status != null) OrderOfTransfer.Status = orderOfTransfer.Status;
                    if (orderOfTransfer.ToOA_CostCentreID != null) OrderOfTransfer.ToOA_CostCentreID = (Int32)orderOfTransfer.ToOA_CostCentreID;



                    DataTable dt = OrderOfTransfer.GetDataTableItems();
                    // True empties the loaded item rows, so the request's items replace the whole
                    // list. False or null keeps them, and the request's items are merged in. After
                    // a clear, any item carrying a nonzero OA_ManagerialEntriesID is not found and
                    // the request fails with a 400.
                    if (orderOfTransfer.ClearItems == true)
                    {
                        dt.Clear();
                    }

                    if (orderOfTransfer.OrderOfTransferItems.Count > 0)
                    {
                        // This starting value is always overwritten inside the loop before it is
                        // used.
                        int iRow = dt.Rows.Count - 1;
                        for (int i = 0; i < orderOfTransfer.OrderOfTransferItems.Count; i++)
                        {
                            // The item's row key is turned into an int from its string form. An
                            // item whose key comes out as 0 is treated as a new row.
                            int OA_ManagerialEntriesID = Tools.GetIntValue(orderOfTransfer.OrderOfTransferItems[i].OA_ManagerialEntriesID.ToString());
                            if (OA_ManagerialEntriesID == 0)
                            {
                                // New items are appended at the end, and their DeleteRow flag is
                                // not checked.
                                DataRow dr = dt.NewRow();
                                dt.Rows.Add(dr);
                                iRow = dt.Rows.Count - 1;
                            }
                            else
                            {
                                // Finds the loaded row whose OA_ManagerialEntriesID matches, and
                                // -1 means no row has it.
                                iRow = Tools.FindInDataTable(dt, "OA_ManagerialEntriesID", OA_ManagerialEntriesID.ToString(), 0, false);
                                if (iRow == -1)
                                {
                                    // An unknown key aborts the whole request before Update is
                                    // called, so no change from this request is saved. This holds
                                    // even for items already handled earlier in the loop.
                                    t.AddError(DB, -1, "OA_ManagerialEntriesID=" + OA_ManagerialEntriesID.ToString() + $" not found in Items list!  Order From Byuer (OA_TransactionsID={orderOfTransfer.OA_TransactionsID.ToString()}).", "", "", "orderOfTransferController", "Putitem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
                                    errors = t.CombineErrors(DB, OSUserName);
                                    DB.Dispose();
                                    DB.CloseDatabase();
                                    DB.Dispose();
                                    return BadRequest(errors);
                                }
                                // Only existing rows can be deleted. The row is marked and its
                                // fields are not copied. A row marked Deleted stays in the
                                // collection until AcceptChanges, so the indexes of later rows do
                                // not shift during the loop.
                                if (Tools.GetBooleanValue(orderOfTransfer.OrderOfTransferItems[i].DeleteRow.ToString()))
                                {
                                    dt.Rows[iRow].Delete();
                                    continue;
                                }
                            }


                            // The same column copy as in POST, applied either to the new row or to
                            // the matched existing row. Null values leave the row's current
                            // content.
                            if (orderOfTransfer.OrderOfTransferItems[i].Code != null) dt.Rows[iRow]["Code"] = orderOfTransfer.OrderOfTransferItems[i].Code;
                            if (orderOfTransfer.OrderOfTransferItems[i].OA_ItemsID != null) dt.Rows[iRow]["OA_ItemsID"] = orderOfTransfer.OrderOfTransferItems[i].OA_ItemsID;
                            if (orderOfTransfer.OrderOfTransferItems[i].Quantity != null) dt.Rows[iRow]["Quantity"] = orderOfTransfer.OrderOfTransferItems[i].Quantity;
                            if (orderOfTransfer.OrderOfTransferItems[i].Unit != null) dt.Rows[iRow]["Unit"] = orderOfTransfer.OrderOfTransferItems[i].Unit;
                            if (orderOfTransfer.OrderOfTransferItems[i].OA_StockUnitsID != null) dt.Rows[iRow]["OA_StockUnitsID"] = orderOfTransfer.OrderOfTransferItems[i].OA_StockUnitsID;
                            if (orderOfTransfer.OrderOfTransferItems[i].Price != null) dt.Rows[iRow]["Price"] = orderOfTransfer.OrderOfTransferItems[i].Price;
                            if (orderOfTransfer.OrderOfTransferItems[i].Amount != null) dt.Rows[iRow]["Amount"] = orderOfTransfer.OrderOfTransferItems[i].Amount;
                            if (orderOfTransfer.OrderOfTransferItems[i].QuantityInRegisterUnit != null) dt.Rows[iRow]["Quantity in register unit"] = orderOfTransfer.OrderOfTransferItems[i].QuantityInRegisterUnit;
                            if (orderOfTransfer.OrderOfTransferItems[i].RegisterParentAccount != null) dt.Rows[iRow]["Register parent account"] = orderOfTransfer.OrderOfTransferItems[i].RegisterParentAccount;
                            if (orderOfTransfer.OrderOfTransferItems[i].CostCentreFrom != null) dt.Rows[iRow]["Cost centre from"] = orderOfTransfer.OrderOfTransferItems[i].CostCentreFrom;
                            if (orderOfTransfer.OrderOfTransferItems[i].OA_CostCentreID != null) dt.Rows[iRow]["OA_CostCentreID"] = orderOfTransfer.OrderOfTransferItems[i].OA_CostCentreID;
                            if (orderOfTransfer.OrderOfTransferItems[i].CostCentreTo != null) dt.Rows[iRow]["Cost centre to"] = orderOfTransfer.OrderOfTransferItems[i].CostCentreTo;
                            if (orderOfTransfer.OrderOfTransferItems[i].ToOA_CostCentreID != null) dt.Rows[iRow]["ToOA_CostCentreID"] = orderOfTransfer.OrderOfTransferItems[i].ToOA_CostCentreID;
                            if (orderOfTransfer.OrderOfTransferItems[i].Comment != null) dt.Rows[iRow]["Comment"] = orderOfTransfer.OrderOfTransferItems[i].Comment;
                        }
                    }

                    // AcceptChanges removes rows marked Deleted and sets every other row to
                    // Unchanged. The table that Update then reads holds only the surviving rows.
                    dt.AcceptChanges();
                    // Saves the merged header and items, and a false result means errors were
                    // recorded on DB.
                    Success = OrderOfTransfer.Update();

                    if (Success)
                    {
                        // On success the document's key and key field name go back, and the object
                        // and DB are released before the 200.
                        ReturnID r = new ReturnID();
                        r.ID = OrderOfTransfer.ID;
                        r.IDFieldName = OrderOfTransfer.IDFieldName;
                        OrderOfTransfer.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(r);
                    }
                    // A failed Update falls through to the shared failure exit below.
                    OrderOfTransfer.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including one raised by assigning an unknown column, are recorded on
                // DB so they come back as a 400.
                t.AddError(DB, -1, ex.Message, "", "", "OrderOfTransfersController", "PutTransaction", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Shared failure exit for a failed Connect, a failed Update or a caught exception.
            errors = t.CombineErrors(DB, OSUserName);
            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(errors);
        }

        /// <summary>
        /// Delete order of transfer
        /// </summary>
        /// <returns>Order of transfer primary key ID</returns>
        /// <response code="200">Order of transfer primary key ID</response>
        /// <response code="400">If the item is null</response>  
        [HttpDelete]
        public async Task<IActionResult> DeleteOrderOfTransfer(OrderOfTransferInputDelete orderOfTransfer)
        {
            OA_BusinessObject.DataBase DB;
            string IPAddress = "", HostName = "", OSUserName = "";
            int OA_EventLogID;
            DateTime EventTime = new DateTime();
            List<Error> errors = new List<Error>();

            DB = new OA_BusinessObject.DataBase();
            Tools t = new Tools();
            LogOn lg = new LogOn();

            try
            {
                if (lg.Connect(orderOfTransfer.Token, ref DB, ref OSUserName))
                {
                    bool Success;

                    OA_BusinessObject.OrdersOfTransfers OrderOfTransfer = new OA_BusinessObject.OrdersOfTransfers();
                    // Delete is called with the key straight away, with no Get beforehand. Whether
                    // the document exists is decided inside Delete, and a missing one shows up as
                    // a false result.
                    Success = OrderOfTransfer.Delete(orderOfTransfer.OA_TransactionsID, DB, false);
                    if (Success)
                    {
                        // ID and IDFieldName are read from the object after Delete returns, and
                        // everything is released before the 200.
                        ReturnID r = new ReturnID();
                        r.ID = OrderOfTransfer.ID;
                        r.IDFieldName = OrderOfTransfer.IDFieldName;
                        OrderOfTransfer.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(r);
                    }
                    // A failed Delete falls through to the shared failure exit below.
                    OrderOfTransfer.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on DB, so it is included in the combined error
                // list.
                t.AddError(DB, -1, ex.Message, "", "", "OrderOfTransfersController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Shared failure exit: errors are gathered for OSUserName, then DB is closed and
            // disposed before the 400.
            errors = t.CombineErrors(DB, OSUserName);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(errors);
        }
    }
}
