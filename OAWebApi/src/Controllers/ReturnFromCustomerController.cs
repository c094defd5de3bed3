/*
 * Exposes create, update and delete endpoints for customer-return documents, each turning a JSON
 * request into calls on the OA_BusinessObject.ReturnFromCustomer business object. Every action
 * follows the same path: log on with the request token, which opens the DataBase; change the
 * business object's header fields and item DataTable; optionally rebuild its accounting entries;
 * then save. On success each action returns 200 with the saved document's ID and ID field name.
 * Any failure ends in one shared tail that collects the errors recorded against the database,
 * closes and disposes it, and returns 400 with that list.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using OAWebAPI.Models;
using OA_BusinessObject;
using Microsoft.AspNetCore.Http;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using System.Data.SqlServerCe;
using Microsoft.AspNetCore.Routing;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Routed at api/ReturnFromCustomer. Because of [ApiController], the complex request parameter
    /// of each action is bound from the JSON body, and model-validation failures get an automatic
    /// 400 before the action runs. GroupName only groups these actions in generated API
    /// documentation.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class ReturnFromCustomerController : ControllerBase
    {

        /// <summary>
        /// Injected logger, held for the controller's lifetime; none of the actions below write to
        /// it.
        /// </summary>
        private readonly ILogger<ReturnFromCustomerController> _logger;

        /// <summary>
        /// Built per request by ASP.NET Core dependency injection, which supplies the typed logger.
        /// </summary>
        public  ReturnFromCustomerController(ILogger<ReturnFromCustomerController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a new return document from the request header and item list and saves it. A
        /// request field left null keeps whatever default AddNew set on the business object, except
        /// DueDate, which is explicitly marked NULL. Accounting entries are generated unless
        /// CreateAccountingEntries is false. Returns 200 with the new ID, or 400 with the combined
        /// error list if log-on, entry creation, the save or any step throws.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostReturnFromCustomer(ReturnFromCustomerInputAdd returnFromCustomer)
        {
            DataBase Database;
            // Filled by logOn.Connect and passed to CombineErrors, so the error list can be
            // gathered for the same source the log-on used.
            string Source = "";
            // Index of the item row currently being filled; it is set from Rows.Count after each
            // row is added.
            int pos = 0;
            int i;
            List<Error> errors = new List<Error>();

            // Created before the try block so that both the catch block and the shared error tail
            // can record errors against it and close it, even when Connect fails.
            Database = new DataBase();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();
            try
            {
                // Connect uses the token to open the database into Database and set Source. When
                // it returns false, none of the body runs and control falls to the error tail
                // below, which returns 400.
                if (logOn.Connect(returnFromCustomer.Token, ref Database, ref Source))
                {
                    bool ok;
                    DataRow dtrow;

                    // AddNew must run before any property is set; it binds the new business object
                    // to the opened database and prepares a blank document with its item and entry
                    // tables.
                    OA_BusinessObject.ReturnFromCustomer returnFromCustOrder = new OA_BusinessObject.ReturnFromCustomer();
                    returnFromCustOrder.AddNew(Database);
                    // Each header field is copied only when the request supplies it. Nullable
                    // request values are cast to the non-null types the business object uses, so a
                    // null never overwrites a default.
                    if (returnFromCustomer.BuyerCode != null) { returnFromCustOrder.BuyerCode = returnFromCustomer.BuyerCode; }
                    if (returnFromCustomer.BuyerID != null) { returnFromCustOrder.BuyerID = (int)returnFromCustomer.BuyerID; }
                    if (returnFromCustomer.CostCentreName != null) { returnFromCustOrder.CostCentreName = returnFromCustomer.CostCentreName; }
                    if (returnFromCustomer.OA_CostCentreID != null) { returnFromCustOrder.OA_CostCentreID = (int)returnFromCustomer.OA_CostCentreID; }
                    if (returnFromCustomer.Currency != null) { returnFromCustOrder.Currency = returnFromCustomer.Currency; }
                    if (returnFromCustomer.OA_CurrenciesID != null) { returnFromCustOrder.OA_CurrenciesID = (int)returnFromCustomer.OA_CurrenciesID; }
                    if (returnFromCustomer.IsRateFixed != null) { returnFromCustOrder.IsRateFixed = (bool)returnFromCustomer.IsRateFixed; }
                    // A rate is taken only when the document's IsRateFixed is true at this point.
                    // For example, IsRateFixed=false with Rate=2.7 ignores the rate. With
                    // IsRateFixed omitted, the value AddNew set decides.
                    if (returnFromCustomer.Rate != null && returnFromCustOrder.IsRateFixed) { returnFromCustOrder.Rate = (double)returnFromCustomer.Rate; }
                    if (returnFromCustomer.DocumentComment != null) { returnFromCustOrder.DocumentComment = returnFromCustomer.DocumentComment; }
                    if (returnFromCustomer.DocumentDate != null) { returnFromCustOrder.DocumentDate = (DateTime)returnFromCustomer.DocumentDate; }
                    if (returnFromCustomer.DocumentNumber != null) { returnFromCustOrder.TransactionDocumentNumber = returnFromCustomer.DocumentNumber; }
                    // Unlike the other fields, a missing DueDate is not left at its default. It
                    // sets IsDueDateNULL so that the saved document has no due date.
                    if (returnFromCustomer.DueDate != null) { returnFromCustOrder.DueDate = (DateTime)returnFromCustomer.DueDate; } else { returnFromCustOrder.IsDueDateNULL = true; }
                    if (returnFromCustomer.IncomeAccountForEqualize != null) { returnFromCustOrder.IncomeAccountForEqualize = returnFromCustomer.IncomeAccountForEqualize; }
                    if (returnFromCustomer.IncomeAccountForUntaxed != null) { returnFromCustOrder.IncomeAccountForUntaxed = returnFromCustomer.IncomeAccountForUntaxed; }
                    if (returnFromCustomer.IncomeAccountForZeroVAT != null) { returnFromCustOrder.IncomeAccountForZeroVAT = returnFromCustomer.IncomeAccountForZeroVAT; }
                    if (returnFromCustomer.ParentAccountForBuyer != null) { returnFromCustOrder.ParentAccountForBuyer = returnFromCustomer.ParentAccountForBuyer; }
                    if (returnFromCustomer.PayedExciseAccount != null) { returnFromCustOrder.PayedExciseAccount = returnFromCustomer.PayedExciseAccount; }
                    if (returnFromCustomer.PayedVATAccount != null) { returnFromCustOrder.PayedVATAccount = returnFromCustomer.PayedVATAccount; }
                    if (returnFromCustomer.ReturnedGoodLossAccount != null) { returnFromCustOrder.ReturnedGoodLossAccount = returnFromCustomer.ReturnedGoodLossAccount; }
                    if (returnFromCustomer.OA_IncomeAccountForEqualizeID != null) { returnFromCustOrder.OA_IncomeAccountForEqualizeID = (int)returnFromCustomer.OA_IncomeAccountForEqualizeID; }
                    if (returnFromCustomer.OA_IncomeAccountForUntaxedID != null) { returnFromCustOrder.OA_IncomeAccountForUntaxedID = (int)returnFromCustomer.OA_IncomeAccountForUntaxedID; }
                    if (returnFromCustomer.OA_IncomeAccountForZeroVATID != null) { returnFromCustOrder.OA_IncomeAccountForZeroVATID = (int)returnFromCustomer.OA_IncomeAccountForZeroVATID; }
                    if (returnFromCustomer.OA_ParentAccountForBuyerID != null) { returnFromCustOrder.OA_ParentAccountForBuyerID = (int)returnFromCustomer.OA_ParentAccountForBuyerID; }
                    if (returnFromCustomer.OA_PayedExciseAccountID != null) { returnFromCustOrder.OA_PayedExciseAccountID = (int)returnFromCustomer.OA_PayedExciseAccountID; }
                    if (returnFromCustomer.OA_PayedVATAccountID != null) { returnFromCustOrder.OA_PayedVATAccountID = (int)returnFromCustomer.OA_PayedVATAccountID; }
                    if (returnFromCustomer.OA_ReturnedGoodLossAccountID != null) { returnFromCustOrder.OA_ReturnedGoodLossAccountID = (int)returnFromCustomer.OA_ReturnedGoodLossAccountID; }
                    if (returnFromCustomer.Status != null) { returnFromCustOrder.Status = returnFromCustomer.Status; }
                    if (returnFromCustomer.OA_StatusID != null) { returnFromCustOrder.OA_StatusID = (int)returnFromCustomer.OA_StatusID; }
                    if (returnFromCustomer.ReceiverCode != null) { returnFromCustOrder.ReceiverCode = returnFromCustomer.ReceiverCode; }
                    if (returnFromCustomer.ReceiverID != null) { returnFromCustOrder.ReceiverID = (int)returnFromCustomer.ReceiverID; }
                    if (returnFromCustomer.ReceiverAddressID != null) { returnFromCustOrder.ReceiverAddressID = (int)returnFromCustomer.ReceiverAddressID; }
                    if (returnFromCustomer.ReceiverAddress != null) { returnFromCustOrder.ReceiverAddress = returnFromCustomer.ReceiverAddress; }
                    if (returnFromCustomer.RS_TaxDocument_ID != null) { returnFromCustOrder.RS_TaxDocument_ID = (int)returnFromCustomer.RS_TaxDocument_ID; }
                    if (returnFromCustomer.RS_TaxDocument_Number != null) { returnFromCustOrder.RS_TaxDocument_Number = returnFromCustomer.RS_TaxDocument_Number; }
                    if (returnFromCustomer.RS_VAT_ID != null) { returnFromCustOrder.RS_VAT_ID = (int)returnFromCustomer.RS_VAT_ID; }
                    if (returnFromCustomer.RS_VAT_Number != null) { returnFromCustOrder.RS_VAT_Number = returnFromCustomer.RS_VAT_Number; }
                    if (returnFromCustomer.RS_Waybill_ID != null) { returnFromCustOrder.RS_Waybill_ID = (int)returnFromCustomer.RS_Waybill_ID; }
                    if (returnFromCustomer.RS_Waybill_Number != null) { returnFromCustOrder.RS_Waybill_Number = returnFromCustomer.RS_Waybill_Number; }
                    if (returnFromCustomer.SupplierAddressesID != null) { returnFromCustOrder.SupplierAddressesID = (int)returnFromCustomer.SupplierAddressesID; }
                    if (returnFromCustomer.SupplierAddress != null) { returnFromCustOrder.SupplierAddress = returnFromCustomer.SupplierAddress; }
                    // The item table is emptied first, so the saved document holds exactly the
                    // rows built from the request list.
                    DataTable ItemTable = returnFromCustOrder.GetDataTableItems();
                    ItemTable.Clear();
                    // A request with an empty list saves a document with no items. A null list
                    // throws on Count, and the catch block turns that into a 400 response.
                    if (returnFromCustomer.ReturnFromCustomerItems.Count > 0)
                    {
                        for (i = 0; i < returnFromCustomer.ReturnFromCustomerItems.Count; i++)
                        {
                            dtrow = ItemTable.NewRow();
                            ItemTable.Rows.Add(dtrow);
                            // The new row is always the last one, so pos is its index. Two items
                            // on an empty table give pos 0, then pos 1.
                            pos = ItemTable.Rows.Count - 1;
                            // Columns the request leaves null keep the values the new row was
                            // created with. Column names are strings and must match the item
                            // table's schema exactly, including the spaced names further down.
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Code != null) { ItemTable.Rows[pos]["Code"] = returnFromCustomer.ReturnFromCustomerItems[i].Code; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].OA_ItemsID != null) { ItemTable.Rows[pos]["OA_ItemsID"] = returnFromCustomer.ReturnFromCustomerItems[i].OA_ItemsID; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Quantity != null) { ItemTable.Rows[pos]["Quantity"] = returnFromCustomer.ReturnFromCustomerItems[i].Quantity; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Unit != null) { ItemTable.Rows[pos]["Unit"] = returnFromCustomer.ReturnFromCustomerItems[i].Unit; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].OA_StockUnitsID != null) { ItemTable.Rows[pos]["OA_StockUnitsID"] = returnFromCustomer.ReturnFromCustomerItems[i].OA_StockUnitsID; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Price != null) { ItemTable.Rows[pos]["Price"] = returnFromCustomer.ReturnFromCustomerItems[i].Price; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Amount != null) { ItemTable.Rows[pos]["Amount"] = returnFromCustomer.ReturnFromCustomerItems[i].Amount; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].VATRate != null) { ItemTable.Rows[pos]["VATRate"] = returnFromCustomer.ReturnFromCustomerItems[i].VATRate; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].VAT != null) { ItemTable.Rows[pos]["VAT"] = returnFromCustomer.ReturnFromCustomerItems[i].VAT; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].ExciseRate != null) { ItemTable.Rows[pos]["ExciseRate"] = returnFromCustomer.ReturnFromCustomerItems[i].ExciseRate; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Excise != null) { ItemTable.Rows[pos]["Excise"] = returnFromCustomer.ReturnFromCustomerItems[i].Excise; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].QuantityInRegisterUnit != null) { ItemTable.Rows[pos]["Quantity in register unit"] = returnFromCustomer.ReturnFromCustomerItems[i].QuantityInRegisterUnit; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].RegisterParentAccount != null) { ItemTable.Rows[pos]["Register parent account"] = returnFromCustomer.ReturnFromCustomerItems[i].RegisterParentAccount; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].RSItemCode != null) { ItemTable.Rows[pos]["RS item code"] = returnFromCustomer.ReturnFromCustomerItems[i].RSItemCode; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].RSItemName != null) { ItemTable.Rows[pos]["RS item name"] = returnFromCustomer.ReturnFromCustomerItems[i].RSItemName; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].RSItemUnit != null) { ItemTable.Rows[pos]["RS item unit"] = returnFromCustomer.ReturnFromCustomerItems[i].RSItemUnit; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].RSItemVATType != null) { ItemTable.Rows[pos]["RS item VAT type"] = returnFromCustomer.ReturnFromCustomerItems[i].RSItemVATType; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].CostCentre != null) { ItemTable.Rows[pos]["Cost centre"] = returnFromCustomer.ReturnFromCustomerItems[i].CostCentre; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].OA_CostCentreID != null) { ItemTable.Rows[pos]["OA_CostCentreID"] = returnFromCustomer.ReturnFromCustomerItems[i].OA_CostCentreID; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Comment != null) { ItemTable.Rows[pos]["Comment"] = returnFromCustomer.ReturnFromCustomerItems[i].Comment; }
                        }
                    }
                    // An omitted CreateAccountingEntries is treated as true, so accounting entries
                    // are created unless the caller sends false.
                    if (returnFromCustomer.CreateAccountingEntries == null) { returnFromCustomer.CreateAccountingEntries = true; }
                    if (returnFromCustomer.CreateAccountingEntries == true)
                    {
                        // Existing entries are cleared before CreateTransactionEntries so that the
                        // regenerated set is not appended to old rows. This runs after the items
                        // are filled because the entries are built from the document as it stands
                        // now.
                        DataTable dtTransactionEntries = returnFromCustOrder.GetDataTableTransactionEntries();
                        dtTransactionEntries.Clear();
                        ok = returnFromCustOrder.CreateTransactionEntries();
                        // When entry creation fails, the method returns 400 before Update, so
                        // nothing is saved. The business object and the database are released here
                        // because this return skips the shared tail.
                        if (!ok)
                        {
                            errors = tools.CombineErrors(Database, Source);
                            returnFromCustOrder.Dispose();
                            Database.CloseDatabase();
                            Database.Dispose();

                            return BadRequest(errors);
                        }
                    }
                    // Update saves the header, the items and any generated entries. Its result
                    // chooses between the success response and the shared error tail.
                    ok = returnFromCustOrder.Update();
                    if (ok)
                    {
                        // The response carries the ID assigned by Update and the name of the key
                        // field it belongs to, so the caller can address the document in later PUT
                        // or DELETE requests.
                        ReturnID returnID = new ReturnID();
                        returnID.ID = returnFromCustOrder.ID;
                        returnID.IDFieldName = returnFromCustOrder.IDFieldName;
                        returnFromCustOrder.Dispose();

                        Database.CloseDatabase();
                        Database.Dispose();

                        return Ok(returnID);
                    }
                    else
                    {
                        // After a failed Update only the business object is disposed here.
                        // Execution then leaves the try block and reaches the shared tail, which
                        // reports the errors Update recorded.
                        returnFromCustOrder.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // A thrown exception is recorded as an error entry against the database, so the
                // shared tail returns it together with any errors already recorded.
                tools.AddError(Database, -1, e.Message, "", "", "ReturnFromCustomersController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Common exit for every failure that did not return early: a failed Connect, a failed
            // Update or an exception. It gathers all recorded errors, releases the database and
            // returns 400.
            errors = tools.CombineErrors(Database, Source);
            Database.CloseDatabase();
            Database.Dispose();
            return BadRequest(errors);
        }

        /// <summary>
        /// Loads an existing return document by OA_TransactionsID and applies a partial update.
        /// Header fields and item columns are changed only where the request supplies them, except
        /// DueDate. Items can be added, edited or deleted by OA_ManagerialEntriesID, or all items
        /// can be replaced through ClearItems. Accounting entries are rebuilt unless
        /// CreateAccountingEntries is false, and the document is then saved.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutReturnFromCustomer(ReturnFromCustomerInputUpdate returnFromCustomer)
        {

            DataBase Database;
            string Source = "";
            List<Error> errors = new List<Error>();

            Database = new DataBase();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();
            try
            {
                // Same log-on step as in POST. A false result skips everything and reaches the 400
                // tail.
                if (logOn.Connect(returnFromCustomer.Token, ref Database, ref Source))
                {
                    bool ok;
                    DataRow dtrow;
                    int i;

                    /// Get Transaction 
                    OA_BusinessObject.ReturnFromCustomer returnFromCustOrder = new OA_BusinessObject.ReturnFromCustomer();
                    // Loads the stored document into the business object. Its current values are
                    // the base that the request fields below overwrite.
                    ok = returnFromCustOrder.Get(returnFromCustomer.OA_TransactionsID, Database, false);
                    // An unknown or unreadable transaction ends here with 400 and the errors
                    // recorded by Get.
                    if (!ok)
                    {
                        errors = tools.CombineErrors(Database, Source);
                        returnFromCustOrder.Dispose();
                        Database.CloseDatabase();
                        Database.Dispose();

                        return BadRequest(errors);
                    }

                    // Null request fields leave the loaded values unchanged, so a client only
                    // sends what it wants to change.
                    if (returnFromCustomer.BuyerCode != null) { returnFromCustOrder.BuyerCode = returnFromCustomer.BuyerCode; }
                    if (returnFromCustomer.BuyerID != null) { returnFromCustOrder.BuyerID = (int)returnFromCustomer.BuyerID; }
                    if (returnFromCustomer.CostCentreName != null) { returnFromCustOrder.CostCentreName = returnFromCustomer.CostCentreName; }
                    if (returnFromCustomer.OA_CostCentreID != null) { returnFromCustOrder.OA_CostCentreID = (int)returnFromCustomer.OA_CostCentreID; }
                    if (returnFromCustomer.Currency != null) { returnFromCustOrder.Currency = returnFromCustomer.Currency; }
                    if (returnFromCustomer.OA_CurrenciesID != null) { returnFromCustOrder.OA_CurrenciesID = (int)returnFromCustomer.OA_CurrenciesID; }
                    if (returnFromCustomer.IsRateFixed != null) { returnFromCustOrder.IsRateFixed = (bool)returnFromCustomer.IsRateFixed; }
                    // IsRateFixed here is the loaded value unless the request just changed it. A
                    // stored fixed-rate document therefore accepts a new Rate without IsRateFixed
                    // being sent again.
                    if (returnFromCustomer.Rate != null && returnFromCustOrder.IsRateFixed) { returnFromCustOrder.Rate = (double)returnFromCustomer.Rate; }
                    if (returnFromCustomer.DocumentComment != null) { returnFromCustOrder.DocumentComment = returnFromCustomer.DocumentComment; }
                    if (returnFromCustomer.DocumentDate != null) { returnFromCustOrder.DocumentDate = (DateTime)returnFromCustomer.DocumentDate; }
                    if (returnFromCustomer.DocumentNumber != null) { returnFromCustOrder.TransactionDocumentNumber = returnFromCustomer.DocumentNumber; }
                    // Omitting DueDate on update clears the stored due date, because the null case
                    // sets IsDueDateNULL and does not keep the loaded value.
                    if (returnFromCustomer.DueDate != null) { returnFromCustOrder.DueDate = (DateTime)returnFromCustomer.DueDate; } else { returnFromCustOrder.IsDueDateNULL = true; }
                    if (returnFromCustomer.IncomeAccountForEqualize != null) { returnFromCustOrder.IncomeAccountForEqualize = returnFromCustomer.IncomeAccountForEqualize; }
                    if (returnFromCustomer.IncomeAccountForUntaxed != null) { returnFromCustOrder.IncomeAccountForUntaxed = returnFromCustomer.IncomeAccountForUntaxed; }
                    if (returnFromCustomer.IncomeAccountForZeroVAT != null) { returnFromCustOrder.IncomeAccountForZeroVAT = returnFromCustomer.IncomeAccountForZeroVAT; }
                    if (returnFromCustomer.ParentAccountForBuyer != null) { returnFromCustOrder.ParentAccountForBuyer = returnFromCustomer.ParentAccountForBuyer; }
                    if (returnFromCustomer.PayedExciseAccount != null) { returnFromCustOrder.PayedExciseAccount = returnFromCustomer.PayedExciseAccount; }
                    if (returnFromCustomer.PayedVATAccount != null) { returnFromCustOrder.PayedVATAccount = returnFromCustomer.PayedVATAccount; }
                    if (returnFromCustomer.ReturnedGoodLossAccount != null) { returnFromCustOrder.ReturnedGoodLossAccount = returnFromCustomer.ReturnedGoodLossAccount; }
                    if (returnFromCustomer.OA_IncomeAccountForEqualizeID != null) { returnFromCustOrder.OA_IncomeAccountForEqualizeID = (int)returnFromCustomer.OA_IncomeAccountForEqualizeID; }
                    if (returnFromCustomer.OA_IncomeAccountForUntaxedID != null) { returnFromCustOrder.OA_IncomeAccountForUntaxedID = (int)returnFromCustomer.OA_IncomeAccountForUntaxedID; }
                    if (returnFromCustomer.OA_IncomeAccountForZeroVATID != null) { returnFromCustOrder.OA_IncomeAccountForZeroVATID = (int)returnFromCustomer.OA_IncomeAccountForZeroVATID; }
                    if (returnFromCustomer.OA_ParentAccountForBuyerID != null) { returnFromCustOrder.OA_ParentAccountForBuyerID = (int)returnFromCustomer.OA_ParentAccountForBuyerID; }
                    if (returnFromCustomer.OA_PayedExciseAccountID != null) { returnFromCustOrder.OA_PayedExciseAccountID = (int)returnFromCustomer.OA_PayedExciseAccountID; }
                    if (returnFromCustomer.OA_PayedVATAccountID != null) { returnFromCustOrder.OA_PayedVATAccountID = (int)returnFromCustomer.OA_PayedVATAccountID; }
                    if (returnFromCustomer.OA_ReturnedGoodLossAccountID != null) { returnFromCustOrder.OA_ReturnedGoodLossAccountID = (int)returnFromCustomer.OA_ReturnedGoodLossAccountID; }
                    if (returnFromCustomer.Status != null) { returnFromCustOrder.Status = returnFromCustomer.Status; }
                    if (returnFromCustomer.OA_StatusID != null) { returnFromCustOrder.OA_StatusID = (int)returnFromCustomer.OA_StatusID; }
                    if (returnFromCustomer.ReceiverCode != null) { returnFromCustOrder.ReceiverCode = returnFromCustomer.ReceiverCode; }
                    if (returnFromCustomer.ReceiverID != null) { returnFromCustOrder.ReceiverID = (int)returnFromCustomer.ReceiverID; }
                    if (returnFromCustomer.ReceiverAddressID != null) { returnFromCustOrder.ReceiverAddressID = (int)returnFromCustomer.ReceiverAddressID; }
                    if (returnFromCustomer.ReceiverAddress != null) { returnFromCustOrder.ReceiverAddress = returnFromCustomer.ReceiverAddress; }
                    if (returnFromCustomer.RS_TaxDocument_ID != null) { returnFromCustOrder.RS_TaxDocument_ID = (int)returnFromCustomer.RS_TaxDocument_ID; }
                    if (returnFromCustomer.RS_TaxDocument_Number != null) { returnFromCustOrder.RS_TaxDocument_Number = returnFromCustomer.RS_TaxDocument_Number; }
                    if (returnFromCustomer.RS_VAT_ID != null) { returnFromCustOrder.RS_VAT_ID = (int)returnFromCustomer.RS_VAT_ID; }
                    if (returnFromCustomer.RS_VAT_Number != null) { returnFromCustOrder.RS_VAT_Number = returnFromCustomer.RS_VAT_Number; }
                    if (returnFromCustomer.RS_Waybill_ID != null) { returnFromCustOrder.RS_Waybill_ID = (int)returnFromCustomer.RS_Waybill_ID; }
                    if (returnFromCustomer.RS_Waybill_Number != null) { returnFromCustOrder.RS_Waybill_Number = returnFromCustomer.RS_Waybill_Number; }
                    if (returnFromCustomer.SupplierAddressesID != null) { returnFromCustOrder.SupplierAddressesID = (int)returnFromCustomer.SupplierAddressesID; }
                    if (returnFromCustomer.SupplierAddress != null) { returnFromCustOrder.SupplierAddress = returnFromCustomer.SupplierAddress; }

                    // The item table holds the rows loaded by Get, and each of those rows carries
                    // its OA_ManagerialEntriesID.
                    DataTable ItemTable = returnFromCustOrder.GetDataTableItems();
                    // With ClearItems=true, every loaded row is removed and the request list
                    // becomes the full item set. Items that name an existing
                    // OA_ManagerialEntriesID then have no row to match.
                    if (returnFromCustomer.ClearItems == true)
                    {
                        ItemTable.Clear();
                    }
                    if (returnFromCustomer.ReturnFromCustomerItems.Count > 0)
                    {
                        // This starting value is never read; each path in the loop sets pos before
                        // it is used.
                        int pos = ItemTable.Rows.Count - 1;
                        for (i = 0; i < returnFromCustomer.ReturnFromCustomerItems.Count; i++)
                        {
                            // The item's entry ID is read through its string form. A result of 0
                            // marks a new line, and any other value names an existing line to edit
                            // or delete.
                            int ManID = Tools.GetIntValue(returnFromCustomer.ReturnFromCustomerItems[i].OA_ManagerialEntriesID.ToString());
                            if (ManID == 0)
                            {
                                // A new line is appended, so pos is the last index. For example,
                                // with 3 loaded rows, the new row gets pos 3.
                                dtrow = ItemTable.NewRow();
                                ItemTable.Rows.Add(dtrow);
                                pos = ItemTable.Rows.Count - 1;
                            }
                            else
                            {
                                // Looks up the row whose OA_ManagerialEntriesID column equals the
                                // ID as text. For ID 57, it searches for "57" and returns the row
                                // index, or -1 if there is no match.
                                pos = Tools.FindInDataTable(ItemTable, "OA_ManagerialEntriesID", ManID.ToString(), 0, false);
                                // An unknown ID aborts the whole update with 400 before anything
                                // is saved. The error message names the missing entry ID and the
                                // transaction ID.
                                if (pos == -1)
                                {
                                    tools.AddError(Database, -1, "OA_ManagerialEntriesID=" + ManID.ToString() + " not found in Items list!  Order From Byuer (OA_TransactionsID=" + returnFromCustomer.OA_TransactionsID.ToString() + ").", "", "", "returnFromCustomerController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    errors = tools.CombineErrors(Database, Source);
                                    Database.Dispose();
                                    Database.CloseDatabase();
                                    Database.Dispose();

                                    return BadRequest(errors);
                                }
                                // DeleteRow is read through its string form. When it is true, the
                                // matched row is removed and the rest of this item's fields are
                                // skipped.
                                if (Tools.GetBooleanValue(returnFromCustomer.ReturnFromCustomerItems[i].DeleteRow.ToString()))
                                {
                                    // For a row whose state is not Added, DataRow.Delete only
                                    // marks it as Deleted. It stays in Rows until AcceptChanges,
                                    // so the indexes found for later items do not shift within
                                    // this loop.
                                    ItemTable.Rows[pos].Delete();
                                    continue;
                                }
                            }
                            // The same column assignments as in POST, applied to either the new
                            // row or the matched existing row; null request values keep the row's
                            // current content.
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Code != null) { ItemTable.Rows[pos]["Code"] = returnFromCustomer.ReturnFromCustomerItems[i].Code; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].OA_ItemsID != null) { ItemTable.Rows[pos]["OA_ItemsID"] = returnFromCustomer.ReturnFromCustomerItems[i].OA_ItemsID; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Quantity != null) { ItemTable.Rows[pos]["Quantity"] = returnFromCustomer.ReturnFromCustomerItems[i].Quantity; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Unit != null) { ItemTable.Rows[pos]["Unit"] = returnFromCustomer.ReturnFromCustomerItems[i].Unit; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].OA_StockUnitsID != null) { ItemTable.Rows[pos]["OA_StockUnitsID"] = returnFromCustomer.ReturnFromCustomerItems[i].OA_StockUnitsID; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Price != null) { ItemTable.Rows[pos]["Price"] = returnFromCustomer.ReturnFromCustomerItems[i].Price; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Amount != null) { ItemTable.Rows[pos]["Amount"] = returnFromCustomer.ReturnFromCustomerItems[i].Amount; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].VATRate != null) { ItemTable.Rows[pos]["VATRate"] = returnFromCustomer.ReturnFromCustomerItems[i].VATRate; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].VAT != null) { ItemTable.Rows[pos]["VAT"] = returnFromCustomer.ReturnFromCustomerItems[i].VAT; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].ExciseRate != null) { ItemTable.Rows[pos]["ExciseRate"] = returnFromCustomer.ReturnFromCustomerItems[i].ExciseRate; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Excise != null) { ItemTable.Rows[pos]["Excise"] = returnFromCustomer.ReturnFromCustomerItems[i].Excise; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].QuantityInRegisterUnit != null) { ItemTable.Rows[pos]["Quantity in register unit"] = returnFromCustomer.ReturnFromCustomerItems[i].QuantityInRegisterUnit; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].RegisterParentAccount != null) { ItemTable.Rows[pos]["Register parent account"] = returnFromCustomer.ReturnFromCustomerItems[i].RegisterParentAccount; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].RSItemCode != null) { ItemTable.Rows[pos]["RS item code"] = returnFromCustomer.ReturnFromCustomerItems[i].RSItemCode; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].RSItemName != null) { ItemTable.Rows[pos]["RS item name"] = returnFromCustomer.ReturnFromCustomerItems[i].RSItemName; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].RSItemUnit != null) { ItemTable.Rows[pos]["RS item unit"] = returnFromCustomer.ReturnFromCustomerItems[i].RSItemUnit; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].RSItemVATType != null) { ItemTable.Rows[pos]["RS item VAT type"] = returnFromCustomer.ReturnFromCustomerItems[i].RSItemVATType; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].CostCentre != null) { ItemTable.Rows[pos]["Cost centre"] = returnFromCustomer.ReturnFromCustomerItems[i].CostCentre; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].OA_CostCentreID != null) { ItemTable.Rows[pos]["OA_CostCentreID"] = returnFromCustomer.ReturnFromCustomerItems[i].OA_CostCentreID; }
                            if (returnFromCustomer.ReturnFromCustomerItems[i].Comment != null) { ItemTable.Rows[pos]["Comment"] = returnFromCustomer.ReturnFromCustomerItems[i].Comment; }
                        }
                    }
                    // AcceptChanges commits every edit in the item table. Rows marked Deleted are
                    // removed and added or modified rows become Unchanged, so entry creation and
                    // Update see the final item set.
                    ItemTable.AcceptChanges();

                    // The same default as POST: entries are rebuilt from the edited document
                    // unless CreateAccountingEntries is explicitly false.
                    if (returnFromCustomer.CreateAccountingEntries == null) { returnFromCustomer.CreateAccountingEntries = true; }
                    if (returnFromCustomer.CreateAccountingEntries == true)
                    {
                        // Old entries are cleared so that CreateTransactionEntries rebuilds them
                        // from the updated items and does not add to the previous set.
                        DataTable dtTransactionEntries = returnFromCustOrder.GetDataTableTransactionEntries();
                        dtTransactionEntries.Clear();
                        ok = returnFromCustOrder.CreateTransactionEntries();
                        if (!ok)
                        {
                            errors = tools.CombineErrors(Database, Source);
                            returnFromCustOrder.Dispose();
                            Database.CloseDatabase();
                            Database.Dispose();

                            return BadRequest(errors);
                        }
                    }
                    // Saves the edited document. On success the response carries the same ID that
                    // was loaded, read back from the business object.
                    ok = returnFromCustOrder.Update();
                    if (ok)
                    {
                        ReturnID returnID = new ReturnID();
                        returnID.ID = returnFromCustOrder.ID;
                        returnID.IDFieldName = returnFromCustOrder.IDFieldName;
                        returnFromCustOrder.Dispose();

                        Database.CloseDatabase();
                        Database.Dispose();

                        return Ok(returnID);
                    }
                    else
                    {
                        returnFromCustOrder.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                 // The exception message is recorded as an error so that the shared tail includes
                 // it in the 400 response.
                 tools.AddError(Database, -1, e.Message, "", "", "ReturnFromCustomersController", "PutTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Shared failure exit for a failed Connect, a failed Update or an exception. It
            // returns every recorded error and releases the database.
            errors = tools.CombineErrors(Database, Source);
            Database.CloseDatabase();
            Database.Dispose();

            return BadRequest(errors);
        }

        /// <summary>
        /// Deletes the return document named by OA_TransactionsID after logging on with the token.
        /// Returns 200 with the ID and key field name read from the business object after the
        /// delete, or 400 with the recorded errors.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteReturnFromCustomer(ReturnFromCustomerInputDelete returnFromCustomer)
        {

            DataBase Database;
            string Source = "";
            List<Error> errors = new List<Error>();

            Database = new DataBase();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();
            try
            {
                if (logOn.Connect(returnFromCustomer.Token, ref Database, ref Source))
                {
                    bool ok;

                    /// Delete Transaction 
                    OA_BusinessObject.ReturnFromCustomer returnFromCustOrder = new OA_BusinessObject.ReturnFromCustomer();
                    // Delete receives the transaction ID and the open database directly. No Get or
                    // AddNew call is needed first.
                    ok = returnFromCustOrder.Delete(returnFromCustomer.OA_TransactionsID, Database, false);
                    if (ok)
                    {
                        // The response is built from the business object after Delete succeeds, so
                        // it shows whatever ID and IDFieldName Delete left on it.
                        ReturnID returnID = new ReturnID();
                        returnID.ID = returnFromCustOrder.ID;
                        returnID.IDFieldName = returnFromCustOrder.IDFieldName;
                        returnFromCustOrder.Dispose();

                        Database.CloseDatabase();
                        Database.Dispose();

                        return Ok(returnID);
                    }
                    else
                    {
                        // A failed delete disposes only the business object. The shared tail then
                        // reports the errors Delete recorded and closes the database.
                        returnFromCustOrder.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // The exception text becomes an error entry that the shared tail returns with any
                // others.
                tools.AddError(Database, -1, e.Message, "", "", "ReturnFromCustomersController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Common exit for a failed log-on, a failed delete or an exception: the recorded
            // errors are combined and returned as 400 after the database is closed and disposed.
            errors = tools.CombineErrors(Database, Source);
            Database.CloseDatabase();
            Database.Dispose();

            return BadRequest(errors);
        }
     }
}
