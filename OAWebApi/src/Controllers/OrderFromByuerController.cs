/*
 * Exposes HTTP endpoints that create, edit and delete buyer order documents through the
 * OrdersFromByuers business object. Each action opens its own DataBase from the request token via
 * LogOn.Connect. It copies only the fields the request supplies onto the business object and its
 * item DataTable, then calls Update or Delete. On success the object and connection are closed and
 * disposed, and a ReturnID holding the record ID and its ID field name is returned. Every failure
 * path ends in Tools.CombineErrors and a BadRequest with the gathered error list, whether a
 * refused connection, a false result or an exception recorded through Tools.AddError.
 */
using OA_BusinessObject;
using GalmeBex;
using OAWebAPI.Controllers;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token resolves to the class name minus "Controller", so all three actions
    /// share one path and are told apart only by HTTP verb. With [ApiController], the complex
    /// request models are bound from the body, and an invalid model state is answered with 400
    /// before an action runs.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class OrderFromByuerController : ControllerBase
    {
        private readonly ILogger<OrderFromByuerController> _logger;
        /// <summary>
        /// The logger is supplied by the dependency injection container.
        /// </summary>
        public OrderFromByuerController(ILogger<OrderFromByuerController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a new order. Any field left null in the request is not assigned, so the record
        /// keeps whatever AddNew set up for it, while the request's item list becomes the whole
        /// item table.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostOrderFromByuer(OrderFromByuerInputAdd orderFromByuer)
        {
            DataBase dataBase;
            // functionReturnValue is filled by Connect and later handed to CombineErrors, so a
            // login or connection message reaches the client in the error list.
            string errorStr, functionReturnValue = "", Token = "";
            DateTime ParsedDate;
            List<Error> errors = new List<Error>();

            DateTime date;
            // j indexes the request's item list in the loop below.
            int j;

            // Passed by ref to Connect, so Connect may assign another instance; every later
            // CloseDatabase and Dispose acts on whatever the variable holds after that call.
            dataBase = new DataBase();
            Tools tools = new Tools();
            LogOn log = new LogOn();
            try
            {
                // When Connect returns false nothing is written, and control falls past the try
                // block to the shared error response at the end.
                if (log.Connect(orderFromByuer.Token, ref dataBase, ref functionReturnValue))
                {
                    OrdersFromByuers orderFromByuers = new OrdersFromByuers();
                    // AddNew ties the object to this connection as a new record before any field
                    // is set; the Update call after the item loop is what reports whether saving
                    // worked.
                    orderFromByuers.AddNew(dataBase);
                    // From here each header field follows one rule: a null reference or an empty
                    // nullable leaves the object's property alone. Name and ID pairs such as
                    // CostCentreName and OA_CostCentreID are separate checks, so a request may set
                    // either, both or neither.
                    if (orderFromByuer.CostCentreName != null)
                    {
                        orderFromByuers.CostCentreName = orderFromByuer.CostCentreName;
                    }
                    if (orderFromByuer.OA_CostCentreID.HasValue)
                    {
                        // The cast is only reached after HasValue is true, so it cannot throw
                        // InvalidOperationException.
                        orderFromByuers.OA_CostCentreID = (int)orderFromByuer.OA_CostCentreID;
                    }
                    if (orderFromByuer.Currency != null)
                    {
                        orderFromByuers.Currency = orderFromByuer.Currency;
                    }
                    if (orderFromByuer.OA_CurrenciesID.HasValue)
                    {
                        orderFromByuers.OA_CurrenciesID = (int)orderFromByuer.OA_CurrenciesID;
                    }
                    if (orderFromByuer.BuyerCode != null)
                    {
                        orderFromByuers.BuyerCode = orderFromByuer.BuyerCode;
                    }
                    if (orderFromByuer.BuyerID.HasValue)
                    {
                        orderFromByuers.BuyerID = (int)orderFromByuer.BuyerID;
                    }
                    if (orderFromByuer.IsRateFixed.HasValue)
                    {
                        orderFromByuers.IsRateFixed = (Boolean)orderFromByuer.IsRateFixed;
                    }
                    // The condition reads the object's flag after the optional assignment above,
                    // not the request's value. For example, IsRateFixed=false with Rate=1.5 drops
                    // the rate, while Rate=1.5 with IsRateFixed omitted is kept only if the flag
                    // AddNew left is already true.
                    if (orderFromByuer.Rate.HasValue && orderFromByuers.IsRateFixed)
                    {
                        orderFromByuers.Rate = (double)orderFromByuer.Rate;
                    }
                    if (orderFromByuer.DocumentComment != null)
                    {
                        orderFromByuers.DocumentComment = orderFromByuer.DocumentComment;
                    }
                    if (orderFromByuer.DocumentDate.HasValue)
                    {
                        // DocumentDate has no null flag, so an absent date leaves the value AddNew
                        // set.
                        orderFromByuers.DocumentDate = (DateTime)orderFromByuer.DocumentDate;
                    }
                    // The request's DocumentNumber is stored in the object's
                    // TransactionDocumentNumber property.
                    if (orderFromByuer.DocumentNumber != null)
                    {
                        orderFromByuers.TransactionDocumentNumber = orderFromByuer.DocumentNumber;
                    }
                    // Unlike most fields, a missing DueDate is not just skipped: the else branch
                    // sets IsDueDateNULL.
                    if (orderFromByuer.DueDate.HasValue)
                    {
                        orderFromByuers.DueDate = (DateTime)orderFromByuer.DueDate;
                    }
                    else
                    {
                        orderFromByuers.IsDueDateNULL = true;
                    }
                    // Same treatment as DueDate: an absent DeliveryDate sets IsDeliveryDateNULL.
                    if (orderFromByuer.DeliveryDate.HasValue)
                    {
                        orderFromByuers.DeliveryDate = (DateTime)orderFromByuer.DeliveryDate;
                    }
                    else
                    {
                        orderFromByuers.IsDeliveryDateNULL = true;
                    }
                    if (orderFromByuer.SalePriceType != null)
                    {
                        orderFromByuers.SalePriceType = orderFromByuer.SalePriceType;
                    }
                    if (orderFromByuer.OA_SalePriceTypesID.HasValue)
                    {
                        orderFromByuers.OA_SalePriceTypesID = (int)orderFromByuer.OA_SalePriceTypesID;
                    }
                    if (orderFromByuer.Status != null)
                    {
                        orderFromByuers.Status = orderFromByuer.Status;
                    }
                    if (orderFromByuer.OA_StatusID.HasValue)
                    {
                        orderFromByuers.OA_StatusID = (int)orderFromByuer.OA_StatusID;
                    }
                    if (orderFromByuer.ReceiverCode != null)
                    {
                        orderFromByuers.ReceiverCode = orderFromByuer.ReceiverCode;
                    }
                    if (orderFromByuer.ReceiverID.HasValue)
                    {
                        orderFromByuers.ReceiverID = (int)orderFromByuer.ReceiverID;
                    }
                    // Receiver and supplier address fields are checked separately from the
                    // receiver and supplier IDs above, each copied only when supplied.
                    if (orderFromByuer.ReceiverAddressesID.HasValue)
                    {
                        orderFromByuers.ReceiverAddressesID = (int)orderFromByuer.ReceiverAddressesID;
                    }
                    if (orderFromByuer.ReceiverAddress != null)
                    {
                        orderFromByuers.ReceiverAddress = orderFromByuer.ReceiverAddress;
                    }
                    if (orderFromByuer.SupplierID.HasValue)
                    {
                        orderFromByuers.SupplierID = (int)orderFromByuer.SupplierID;
                    }
                    if (orderFromByuer.SupplierAddressesID.HasValue)
                    {
                        orderFromByuers.SupplierAddressesID = (int)orderFromByuer.SupplierAddressesID;
                    }
                    if (orderFromByuer.SupplierAddress != null)
                    {
                        orderFromByuers.SupplierAddress = orderFromByuer.SupplierAddress;
                    }

                    // The controller fills this table in place and passes no item list to Update
                    // separately.
                    DataTable dtItems = orderFromByuers.GetDataTableItems();
                    // Clearing first means the saved items are exactly the request's list,
                    // whatever rows the table held after AddNew.
                    dtItems.Clear();
                    // If OrdersFromByuerItems is null, reading Count throws and the catch below
                    // turns that into a BadRequest; an empty list leaves the table empty.
                    if (orderFromByuer.OrdersFromByuerItems.Count > 0)
                    {
                        for (j = 0; j < orderFromByuer.OrdersFromByuerItems.Count; j++)
                        {
                            var dataRow = dtItems.NewRow();
                            // The row is added before its fields are set, so it can be addressed
                            // through Rows by index like any other row.
                            dtItems.Rows.Add(dataRow);
                            // This is the index of the row just added. With no rows before it,
                            // Count becomes 1 and rowIndex is 0; on the third item it is 2.
                            Int32 rowIndex = dtItems.Rows.Count - 1;
                            // Item fields follow the header rule: only supplied values are
                            // written. A column left untouched keeps the new row's default, which
                            // is DBNull unless the column defines a DefaultValue.
                            if (orderFromByuer.OrdersFromByuerItems[j].Code != null)
                            {
                                dtItems.Rows[rowIndex]["Code"] = orderFromByuer.OrdersFromByuerItems[j].Code;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].OA_ItemsID.HasValue)
                            {
                                // The nullable is boxed as its underlying int, since HasValue was
                                // checked first.
                                dtItems.Rows[rowIndex]["OA_ItemsID"] = orderFromByuer.OrdersFromByuerItems[j].OA_ItemsID;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Quantity.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Quantity"] = orderFromByuer.OrdersFromByuerItems[j].Quantity;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Unit != null)
                            {
                                dtItems.Rows[rowIndex]["Unit"] = orderFromByuer.OrdersFromByuerItems[j].Unit;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].OA_StockUnitsID.HasValue)
                            {
                                dtItems.Rows[rowIndex]["OA_StockUnitsID"] = orderFromByuer.OrdersFromByuerItems[j].OA_StockUnitsID;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Price.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Price"] = orderFromByuer.OrdersFromByuerItems[j].Price;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Amount.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Amount"] = orderFromByuer.OrdersFromByuerItems[j].Amount;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].VATRate.HasValue)
                            {
                                dtItems.Rows[rowIndex]["VATRate"] = orderFromByuer.OrdersFromByuerItems[j].VATRate;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].VAT.HasValue)
                            {
                                dtItems.Rows[rowIndex]["VAT"] = orderFromByuer.OrdersFromByuerItems[j].VAT;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ExciseRate.HasValue)
                            {
                                dtItems.Rows[rowIndex]["ExciseRate"] = orderFromByuer.OrdersFromByuerItems[j].ExciseRate;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Excise.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Excise"] = orderFromByuer.OrdersFromByuerItems[j].Excise;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].QuantityInRegisterUnit.HasValue)
                            {
                                // Column names must match the table's schema exactly, spaces
                                // included; an unknown name makes the DataRow indexer throw
                                // ArgumentException, which ends in the catch below.
                                dtItems.Rows[rowIndex]["Quantity in register unit"] = orderFromByuer.OrdersFromByuerItems[j].QuantityInRegisterUnit;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].RSItemCode != null)
                            {
                                dtItems.Rows[rowIndex]["RS item code"] = orderFromByuer.OrdersFromByuerItems[j].RSItemCode;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].RSItemName != null)
                            {
                                dtItems.Rows[rowIndex]["RS item name"] = orderFromByuer.OrdersFromByuerItems[j].RSItemName;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].RSItemUnit != null)
                            {
                                dtItems.Rows[rowIndex]["RS item unit"] = orderFromByuer.OrdersFromByuerItems[j].RSItemUnit;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].RSItemVATType.HasValue)
                            {
                                dtItems.Rows[rowIndex]["RS item VAT type"] = orderFromByuer.OrdersFromByuerItems[j].RSItemVATType;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePrice.HasValue)
                            {
                                // Sale price, its currency and its unit are separate columns, each
                                // written only when present, so a partial set leaves the others at
                                // the row's defaults.
                                dtItems.Rows[rowIndex]["Item sale price"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePrice;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceOA_CurrenciesID.HasValue)
                            {
                                dtItems.Rows[rowIndex]["ItemSalePriceOA_CurrenciesID"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceOA_CurrenciesID;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceCurrency != null)
                            {
                                dtItems.Rows[rowIndex]["Item sale price currency"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceCurrency;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceOA_StockUnitsID.HasValue)
                            {
                                dtItems.Rows[rowIndex]["ItemSalePriceOA_StockUnitsID"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceOA_StockUnitsID;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceUnit != null)
                            {
                                dtItems.Rows[rowIndex]["Item sale price unit"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceUnit;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceInSaleCurrencyAndUnit.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Item sale price in sale currency and unit"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceInSaleCurrencyAndUnit;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].RegisterParentAccount != null)
                            {
                                dtItems.Rows[rowIndex]["Register parent account"] = orderFromByuer.OrdersFromByuerItems[j].RegisterParentAccount;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].CostCentre != null)
                            {
                                dtItems.Rows[rowIndex]["Cost centre"] = orderFromByuer.OrdersFromByuerItems[j].CostCentre;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].OA_CostCentreID.HasValue)
                            {
                                dtItems.Rows[rowIndex]["OA_CostCentreID"] = orderFromByuer.OrdersFromByuerItems[j].OA_CostCentreID;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Comment != null)
                            {
                                dtItems.Rows[rowIndex]["Comment"] = orderFromByuer.OrdersFromByuerItems[j].Comment;
                            }

                        }
                    }
                    // When Update returns false, the object is disposed and control falls through
                    // to the shared error path.
                    if (orderFromByuers.Update())
                    {
                        // ReturnID gives the caller the new record's ID together with the name of
                        // the field it belongs to.
                        ReturnID retID = new ReturnID();
                        retID.ID = orderFromByuers.ID;
                        retID.IDFieldName = orderFromByuers.IDFieldName;
                        // The object and connection are released here because this return skips
                        // the cleanup at the end of the method.
                        orderFromByuers.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return Ok(retID);
                    }
                    orderFromByuers.Dispose();
                }

            }
            catch (Exception ex)
            {
                // The exception message is recorded against the open DataBase, so CombineErrors
                // below picks it up with any other stored errors.
                tools.AddError(dataBase, -1, ex.Message, "", "", "OrderFromBuyersController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a refused connection, a false Update or a caught exception; the list
            // combines errors held by dataBase with functionReturnValue.
            errors = tools.CombineErrors(dataBase, functionReturnValue);
            dataBase.CloseDatabase();
            dataBase.Dispose();
            return BadRequest(errors);
        }        

        /// <summary>
        /// Edits an existing order identified by OA_TransactionsID. Header fields behave as in the
        /// POST action, and items are merged: entries with an ID are edited or deleted, entries
        /// without one are appended, and ClearItems can empty the table first.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutOrderFromByuer(OrderFromByuerInputUpdate orderFromByuer)
        {
            DataBase dataBase;
            string errorStr, functionReturnValue = "", Token = "";
            DateTime ParsedDate;
            List<Error> errors = new List<Error>();

            dataBase = new DataBase();
            Tools tools = new Tools();
            LogOn log = new LogOn();
            try
            {
                // Same connect-then-act pattern as POST: a false Connect skips straight to the
                // shared error response.
                if (log.Connect(orderFromByuer.Token, ref dataBase, ref functionReturnValue))
                {
                    OrdersFromByuers orderFromByuers = new OrdersFromByuers();
                    // Get loads the stored order and its items on this connection. A false result
                    // returns at once with the combined errors, so no field below is touched.
                    Boolean result = orderFromByuers.Get(orderFromByuer.OA_TransactionsID, dataBase);
                    if (!result)
                    {
                        errors = tools.CombineErrors(dataBase, functionReturnValue);
                        orderFromByuers.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return BadRequest(errors);
                    }
                    // Header fields are applied to the loaded record, so anything the request
                    // leaves null keeps its stored value, the two dates excepted.
                    if (orderFromByuer.CostCentreName != null)
                    {
                        orderFromByuers.CostCentreName = orderFromByuer.CostCentreName;
                    }
                    if (orderFromByuer.OA_CostCentreID.HasValue)
                    {
                        orderFromByuers.OA_CostCentreID = (int)orderFromByuer.OA_CostCentreID;
                    }
                    if (orderFromByuer.Currency != null)
                    {
                        orderFromByuers.Currency = orderFromByuer.Currency;
                    }
                    if (orderFromByuer.OA_CurrenciesID.HasValue)
                    {
                        orderFromByuers.OA_CurrenciesID = (int)orderFromByuer.OA_CurrenciesID;
                    }
                    // IsRateFixed is applied before Rate so the check below sees the new flag;
                    // with IsRateFixed omitted, it sees the stored flag loaded by Get.
                    if (orderFromByuer.IsRateFixed.HasValue)
                    {
                        orderFromByuers.IsRateFixed = (Boolean)orderFromByuer.IsRateFixed;
                    }
                    if (orderFromByuer.Rate.HasValue && orderFromByuers.IsRateFixed)
                    {
                        orderFromByuers.Rate = (double)orderFromByuer.Rate;
                    }
                    // Buyer fields come after the rate here, unlike POST; each check is
                    // independent, so the order does not change the result.
                    if (orderFromByuer.BuyerCode != null)
                    {
                        orderFromByuers.BuyerCode = orderFromByuer.BuyerCode;
                    }
                    if (orderFromByuer.BuyerID.HasValue)
                    {
                        orderFromByuers.BuyerID = (int)orderFromByuer.BuyerID;
                    }
                    if (orderFromByuer.DocumentComment != null)
                    {
                        orderFromByuers.DocumentComment = orderFromByuer.DocumentComment;
                    }
                    if (orderFromByuer.DocumentDate.HasValue)
                    {
                        orderFromByuers.DocumentDate = (DateTime)orderFromByuer.DocumentDate;
                    }
                    if (orderFromByuer.DocumentNumber != null)
                    {
                        orderFromByuers.TransactionDocumentNumber = orderFromByuer.DocumentNumber;
                    }
                    // A missing DueDate sets IsDueDateNULL instead of leaving the loaded date
                    // alone, so keeping a stored due date requires sending it again.
                    if (orderFromByuer.DueDate.HasValue)
                    {
                        orderFromByuers.DueDate = (DateTime)orderFromByuer.DueDate;
                    }
                    else
                    {
                        orderFromByuers.IsDueDateNULL = true;
                    }
                    // Same for DeliveryDate: omitting it sets IsDeliveryDateNULL.
                    if (orderFromByuer.DeliveryDate.HasValue)
                    {
                        orderFromByuers.DeliveryDate = (DateTime)orderFromByuer.DeliveryDate;
                    }
                    else
                    {
                        orderFromByuers.IsDeliveryDateNULL = true;
                    }
                    if (orderFromByuer.SalePriceType != null)
                    {
                        orderFromByuers.SalePriceType = orderFromByuer.SalePriceType;
                    }
                    if (orderFromByuer.OA_SalePriceTypesID.HasValue)
                    {
                        orderFromByuers.OA_SalePriceTypesID = (int)orderFromByuer.OA_SalePriceTypesID;
                    }
                    if (orderFromByuer.Status != null)
                    {
                        orderFromByuers.Status = orderFromByuer.Status;
                    }
                    if (orderFromByuer.OA_StatusID.HasValue)
                    {
                        orderFromByuers.OA_StatusID = (int)orderFromByuer.OA_StatusID;
                    }
                    if (orderFromByuer.ReceiverCode != null)
                    {
                        orderFromByuers.ReceiverCode = orderFromByuer.ReceiverCode;
                    }
                    if (orderFromByuer.ReceiverID.HasValue)
                    {
                        orderFromByuers.ReceiverID = (int)orderFromByuer.ReceiverID;
                    }
                    if (orderFromByuer.ReceiverAddressesID.HasValue)
                    {
                        orderFromByuers.ReceiverAddressesID = (int)orderFromByuer.ReceiverAddressesID;
                    }
                    if (orderFromByuer.ReceiverAddress != null)
                    {
                        orderFromByuers.ReceiverAddress = orderFromByuer.ReceiverAddress;
                    }
                    if (orderFromByuer.SupplierID.HasValue)
                    {
                        orderFromByuers.SupplierID = (int)orderFromByuer.SupplierID;
                    }
                    if (orderFromByuer.SupplierAddressesID.HasValue)
                    {
                        orderFromByuers.SupplierAddressesID = (int)orderFromByuer.SupplierAddressesID;
                    }
                    if (orderFromByuer.SupplierAddress != null)
                    {
                        orderFromByuers.SupplierAddress = orderFromByuer.SupplierAddress;
                    }

                    // Unlike POST, the loaded rows are kept unless the request asks otherwise.
                    DataTable dtItems = orderFromByuers.GetDataTableItems();
                    // Only an explicit true clears. False or no value keeps the loaded rows so
                    // they can be matched by entry ID below.
                    if (orderFromByuer.ClearItems == true)
                    {
                        dtItems.Clear();
                    }
                    // If OrdersFromByuerItems is null, reading Count throws and the catch turns it
                    // into a BadRequest. An empty list edits no items, but ClearItems may still
                    // have emptied the table.
                    if (orderFromByuer.OrdersFromByuerItems.Count > 0)
                    {
                        DataRow dataRow;
                        // This starting value is replaced in every iteration before use, either by
                        // the new row's index or by the search result.
                        Int32 rowIndex = dtItems.Rows.Count - 1;
                        for (int j = 0; j < orderFromByuer.OrdersFromByuerItems.Count; j++)
                        {
                            // The entry ID decides what happens to each request item. A value that
                            // GetIntValue turns into 0 means append a new row; any other value
                            // means edit or delete the existing row carrying that
                            // OA_ManagerialEntriesID.
                            Int32 OA_ManagerialEntriesID = Tools.GetIntValue(orderFromByuer.OrdersFromByuerItems[j].OA_ManagerialEntriesID.ToString());
                            if (OA_ManagerialEntriesID == 0)
                            {
                                dataRow = dtItems.NewRow();
                                dtItems.Rows.Add(dataRow);
                                // For example, with three loaded rows and ClearItems not set, the
                                // first appended item lands at index 3.
                                rowIndex = dtItems.Rows.Count - 1;
                            }
                            else
                            {
                                // Searches the OA_ManagerialEntriesID column for the entry ID
                                // given as a string and yields the matching row index, or -1 when
                                // there is none.
                                rowIndex = Tools.FindInDataTable(dtItems, "OA_ManagerialEntriesID", OA_ManagerialEntriesID.ToString(), 0);
                                // An unknown entry ID stops the whole request. Update is never
                                // called, so changes made by earlier items in this loop are not
                                // saved by this request.
                                if (rowIndex == -1)
                                {
                                    // The message names both the missing entry ID and the order's
                                    // OA_TransactionsID, so the client can tell which item failed.
                                    tools.AddError(dataBase, -1, "OA_ManagerialEntriesID=" + OA_ManagerialEntriesID.ToString() + " not found in Items list!  Order From Byuer (OA_TransactionsID=" + orderFromByuer.OA_TransactionsID.ToString() + ").", "", "", "orderFromByuerController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    errors = tools.CombineErrors(dataBase, functionReturnValue);
                                    dataBase.Dispose();
                                    dataBase.CloseDatabase();
                                    dataBase.Dispose();
                                    // This early return skips Update, so no header or item change
                                    // from this request is saved.
                                    return BadRequest(errors);
                                }
                                // DeleteRow is read only for existing rows; on an appended row
                                // (entry ID 0) the flag is never looked at.
                                if (Tools.GetBooleanValue(orderFromByuer.OrdersFromByuerItems[j].DeleteRow.ToString()))
                                {
                                    // Delete marks the row, and continue skips the field copying,
                                    // so other fields sent with a deleted item are ignored.
                                    dtItems.Rows[rowIndex].Delete();
                                    continue;
                                }
                            }
                            // On an existing row, fields absent from the request keep their loaded
                            // values, so a PUT item can change a single column.
                            if (orderFromByuer.OrdersFromByuerItems[j].Code != null)
                            {
                                dtItems.Rows[rowIndex]["Code"] = orderFromByuer.OrdersFromByuerItems[j].Code;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].OA_ItemsID.HasValue)
                            {
                                dtItems.Rows[rowIndex]["OA_ItemsID"] = orderFromByuer.OrdersFromByuerItems[j].OA_ItemsID;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Quantity.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Quantity"] = orderFromByuer.OrdersFromByuerItems[j].Quantity;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Unit != null)
                            {
                                dtItems.Rows[rowIndex]["Unit"] = orderFromByuer.OrdersFromByuerItems[j].Unit;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].OA_StockUnitsID.HasValue)
                            {
                                dtItems.Rows[rowIndex]["OA_StockUnitsID"] = orderFromByuer.OrdersFromByuerItems[j].OA_StockUnitsID;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Price.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Price"] = orderFromByuer.OrdersFromByuerItems[j].Price;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Amount.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Amount"] = orderFromByuer.OrdersFromByuerItems[j].Amount;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].VATRate.HasValue)
                            {
                                dtItems.Rows[rowIndex]["VATRate"] = orderFromByuer.OrdersFromByuerItems[j].VATRate;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].VAT.HasValue)
                            {
                                dtItems.Rows[rowIndex]["VAT"] = orderFromByuer.OrdersFromByuerItems[j].VAT;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ExciseRate.HasValue)
                            {
                                dtItems.Rows[rowIndex]["ExciseRate"] = orderFromByuer.OrdersFromByuerItems[j].ExciseRate;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Excise.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Excise"] = orderFromByuer.OrdersFromByuerItems[j].Excise;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].QuantityInRegisterUnit.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Quantity in register unit"] = orderFromByuer.OrdersFromByuerItems[j].QuantityInRegisterUnit;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].RSItemCode != null)
                            {
                                dtItems.Rows[rowIndex]["RS item code"] = orderFromByuer.OrdersFromByuerItems[j].RSItemCode;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].RSItemName != null)
                            {
                                dtItems.Rows[rowIndex]["RS item name"] = orderFromByuer.OrdersFromByuerItems[j].RSItemName;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].RSItemUnit != null)
                            {
                                dtItems.Rows[rowIndex]["RS item unit"] = orderFromByuer.OrdersFromByuerItems[j].RSItemUnit;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].RSItemVATType.HasValue)
                            {
                                dtItems.Rows[rowIndex]["RS item VAT type"] = orderFromByuer.OrdersFromByuerItems[j].RSItemVATType;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePrice.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Item sale price"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePrice;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceOA_CurrenciesID.HasValue)
                            {
                                dtItems.Rows[rowIndex]["ItemSalePriceOA_CurrenciesID"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceOA_CurrenciesID;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceCurrency != null)
                            {
                                dtItems.Rows[rowIndex]["Item sale price currency"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceCurrency;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceOA_StockUnitsID.HasValue)
                            {
                                dtItems.Rows[rowIndex]["ItemSalePriceOA_StockUnitsID"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceOA_StockUnitsID;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceUnit != null)
                            {
                                dtItems.Rows[rowIndex]["Item sale price unit"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceUnit;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceInSaleCurrencyAndUnit.HasValue)
                            {
                                dtItems.Rows[rowIndex]["Item sale price in sale currency and unit"] = orderFromByuer.OrdersFromByuerItems[j].ItemSalePriceInSaleCurrencyAndUnit;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].RegisterParentAccount != null)
                            {
                                dtItems.Rows[rowIndex]["Register parent account"] = orderFromByuer.OrdersFromByuerItems[j].RegisterParentAccount;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].CostCentre != null)
                            {
                                dtItems.Rows[rowIndex]["Cost centre"] = orderFromByuer.OrdersFromByuerItems[j].CostCentre;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].OA_CostCentreID.HasValue)
                            {
                                dtItems.Rows[rowIndex]["OA_CostCentreID"] = orderFromByuer.OrdersFromByuerItems[j].OA_CostCentreID;
                            }
                            if (orderFromByuer.OrdersFromByuerItems[j].Comment != null)
                            {
                                dtItems.Rows[rowIndex]["Comment"] = orderFromByuer.OrdersFromByuerItems[j].Comment;
                            }

                        }
                    }
                    // AcceptChanges runs before Update. Rows marked by Delete are removed from the
                    // table, and added or modified rows become Unchanged, so when Update runs the
                    // table holds its final rows with no pending row states.
                    dtItems.AcceptChanges();
                    // As in POST, a false result releases the object and falls through to the
                    // shared error response.
                    if (orderFromByuers.Update())
                    {
                        // The ID and IDFieldName come from the object after Update, identifying
                        // the record that was edited.
                        ReturnID retID = new ReturnID();
                        retID.ID = orderFromByuers.ID;
                        retID.IDFieldName = orderFromByuers.IDFieldName;
                        orderFromByuers.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return Ok(retID);
                    }
                    orderFromByuers.Dispose();
                }

            }
            catch (Exception ex)
            {
                // Recorded the same way as in POST, so exceptions from Get, the item loop or
                // Update all reach the client through CombineErrors.
                tools.AddError(dataBase, -1, ex.Message, "", "", "OrderFromBuyersController", "PutTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a refused connection, a false Update or a caught exception; cleanup
            // follows before the BadRequest.
            errors = tools.CombineErrors(dataBase, functionReturnValue);
            dataBase.CloseDatabase();
            dataBase.Dispose();
            return BadRequest(errors);
        }        

        /// <summary>
        /// Deletes the order whose OA_TransactionsID the request names; only the token and that ID
        /// are read from the request.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteOrderFromByuer(OrderFromByuerInputDelete orderFromByuer)
        {
            DataBase dataBase;
            string errorStr, functionReturnValue = "", Token = "";
            DateTime ParsedDate;
            List<Error> errors = new List<Error>();

            dataBase = new DataBase();
            Tools tools = new Tools();
            LogOn log = new LogOn();
            try
            {
                // Connect must succeed before the business object is created; otherwise the shared
                // error response is returned.
                if (log.Connect(orderFromByuer.Token, ref dataBase, ref functionReturnValue))
                {
                    Boolean result;
                    OrdersFromByuers orderFromByuers = new OrdersFromByuers();
                    // Delete takes the ID and the connection directly, with no Get beforehand in
                    // this controller, and its boolean result decides between the success and
                    // error responses.
                    result = orderFromByuers.Delete(orderFromByuer.OA_TransactionsID, dataBase);
                    if (result)
                    {
                        // ID and IDFieldName are read from the object after Delete, so the
                        // response carries whatever Delete left in them.
                        ReturnID retID = new ReturnID();
                        retID.ID = orderFromByuers.ID;
                        retID.IDFieldName = orderFromByuers.IDFieldName;
                        orderFromByuers.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return Ok(retID);
                    }
                    // A false Delete releases the object and falls through to the error response.
                    orderFromByuers.Dispose();
                }

            }
            catch (Exception ex)
            {
                // The exception message is stored on the DataBase so the combined list below
                // includes it.
                tools.AddError(dataBase, -1, ex.Message, "", "", "OrderFromBuyersController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Combines errors stored on the DataBase with the Connect message, whichever of them
            // exist.
            errors = tools.CombineErrors(dataBase, functionReturnValue);
            // Close and dispose run on every non-success path before the error list is returned.
            dataBase.CloseDatabase();
            dataBase.Dispose();
            return BadRequest(errors);
        }
    }
}
