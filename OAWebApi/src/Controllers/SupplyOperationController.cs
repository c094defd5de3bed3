/*
 * Creates, updates and deletes supply operations over HTTP through the
 * OA_BusinessObject.SupplyOperation business object. Each action follows the same path:
 * LogOn.Connect opens a DataBase from the caller's token, the business object is bound to that
 * database, and the action either returns Ok with a ReturnID holding the record's ID and its ID
 * field name, or falls through to a shared exit that gathers errors with Tools.CombineErrors and
 * returns BadRequest. Header values are copied from the request only when non-null, with DueDate
 * as the exception, and item lines are written into the object's items DataTable by column name.
 * Accounting entries are rebuilt from the items before Update unless the request turns them off.
 */
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/SupplyOperation, and the three actions differ only by HTTP verb
    /// (POST, PUT, DELETE). Under ApiController binding, each action's complex input model is read
    /// from the request body.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class SupplyOperationController : ControllerBase
    {
        /// <summary>
        /// Logger supplied by dependency injection and held for the controller's lifetime. Error
        /// reporting in the actions goes through Tools.AddError and Tools.CombineErrors against the
        /// database.
        /// </summary>
        private readonly ILogger<SupplyOperationController> _logger;

        public SupplyOperationController(ILogger<SupplyOperationController> logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// Creates a new supply operation from the request. The order of steps matters: the record
        /// is started with AddNew on the opened database before any property is set, then header
        /// fields are copied, the items table is rebuilt, entries are generated, and only then is
        /// Update called to persist. On success it returns Ok with the record's ID. Any failure,
        /// including a failed logon, ends at the shared BadRequest exit below.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostSupplyOperation(SupplyOperationInputAdd supplyOperation)
        {
            // General variables
            DataBase dataBase;
            string WorkStation = "";
            string IPAddress = "";
            string TokenID = "";
            int Attempts = 0;
            int n;
            DateTime toDay = DateTime.MinValue;
            // Filled only at exit points, from Tools.CombineErrors. It is the body the client
            // receives with a BadRequest.
            List<Error> Errors = new List<Error>();
            // Created before the try block so the catch block and the shared exit can still record
            // errors against it and close it, even when Connect fails or throws.
            dataBase = new DataBase();
            // Tools and LogOn are locals, so each request works with its own instances.
            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // Connect uses the request token to open dataBase, which is passed by ref so the
                // method may replace it. It also fills TokenID, which is later passed to
                // CombineErrors. When Connect returns false, nothing else in the try block runs
                // and control goes straight to the shared error exit.
                if (logOn.Connect(supplyOperation.Token, ref dataBase, ref TokenID))
                {
                    // create object
                    OA_BusinessObject.SupplyOperation operation = new OA_BusinessObject.SupplyOperation();

                    // add new record based on set
                    operation.AddNew(dataBase);
                    // set fields
                    if (supplyOperation.BuyerCode != null)
                        operation.BuyerCode = supplyOperation.BuyerCode;

                    // Nullable request values are cast to their non-nullable types only after the
                    // null check, so the casts cannot throw. A null simply leaves the object's
                    // current value in place.
                    if (supplyOperation.BuyerID != null)
                        operation.BuyerID = (int)supplyOperation.BuyerID;

                    // Most references arrive as a pair: a display value and an OA_*ID key. Each
                    // half is copied independently, so a request may send either, both or neither.
                    if (supplyOperation.CostCentreName != null)
                        operation.CostCentreName = supplyOperation.CostCentreName;

                    if (supplyOperation.OA_CostCentreID != null)
                        operation.OA_CostCentreID = (int)supplyOperation.OA_CostCentreID;

                    if (supplyOperation.Currency != null)
                        operation.Currency = supplyOperation.Currency;

                    if (supplyOperation.OA_CurrenciesID != null)
                        operation.OA_CurrenciesID = (int)supplyOperation.OA_CurrenciesID;

                    // IsRateFixed must be assigned before Rate, because the next condition reads
                    // it from the object, not from the request.
                    if (supplyOperation.IsRateFixed != null)
                        operation.IsRateFixed = (bool)supplyOperation.IsRateFixed;

                    // Rate is applied only when the object says the rate is fixed. For example,
                    // IsRateFixed=true with Rate=1.5 stores 1.5, while IsRateFixed=false with
                    // Rate=1.5 discards the rate. If IsRateFixed is omitted, whatever value the
                    // object already holds decides.
                    if (supplyOperation.Rate != null && operation.IsRateFixed)
                        operation.Rate = (double)supplyOperation.Rate.Value;

                    if (supplyOperation.DocumentComment != null)
                        operation.DocumentComment = supplyOperation.DocumentComment;

                    if (supplyOperation.DocumentDate != null)
                        operation.DocumentDate = (DateTime)supplyOperation.DocumentDate;

                    // The request's DocumentNumber goes into the object's
                    // TransactionDocumentNumber property, not a property of the same name.
                    if (supplyOperation.DocumentNumber != null)
                        operation.TransactionDocumentNumber = supplyOperation.DocumentNumber;

                    // Unlike the other header fields, a missing DueDate is not skipped: the else
                    // branch sets IsDueDateNULL so the object is told the due date is empty.
                    if (supplyOperation.DueDate != null)
                    {
                        operation.DueDate = (DateTime)supplyOperation.DueDate;
                    }
                    else
                    {
                        operation.IsDueDateNULL = true;
                    }

                    if (supplyOperation.ExpenseAccountForFixedAssetWriteOff != null)
                        operation.ExpenseAccountForFixedAssetWriteOff = supplyOperation.ExpenseAccountForFixedAssetWriteOff;

                    if (supplyOperation.ExpenseAccountForFreeSupply != null)
                        operation.ExpenseAccountForFreeSupply = supplyOperation.ExpenseAccountForFreeSupply;

                    if (supplyOperation.ExpenseForWriteOffAccount != null)
                        operation.ExpenseForWriteOffAccount = supplyOperation.ExpenseForWriteOffAccount;

                    if (supplyOperation.IncomesAccountForSupply != null)
                        operation.IncomesAccountForSupply = supplyOperation.IncomesAccountForSupply;

                    if (supplyOperation.IncomesAccountForUntaxed != null)
                        operation.IncomesAccountForUntaxed = supplyOperation.IncomesAccountForUntaxed;

                    if (supplyOperation.IncomesAccountForZeroVAT != null)
                        operation.IncomesAccountForZeroVAT = supplyOperation.IncomesAccountForZeroVAT;

                    if (supplyOperation.ParentForBuyerAccount != null)
                        operation.ParentForBuyerAccount = supplyOperation.ParentForBuyerAccount;

                    if (supplyOperation.PayableExciseAccount != null)
                        operation.PayableExciseAccount = supplyOperation.PayableExciseAccount;

                    if (supplyOperation.PayableVATAccount != null)
                        operation.PayableVATAccount = supplyOperation.PayableVATAccount;

                    if (supplyOperation.OA_ExpenseAccountForFixedAssetWriteOffID != null)
                        operation.OA_ExpenseAccountForFixedAssetWriteOffID = (int)supplyOperation.OA_ExpenseAccountForFixedAssetWriteOffID;

                    if (supplyOperation.OA_ExpenseAccountForFreeSupplyID != null)
                        operation.OA_ExpenseAccountForFreeSupplyID = (int)supplyOperation.OA_ExpenseAccountForFreeSupplyID;

                    if (supplyOperation.OA_ExpenseForWriteOffAccountsID != null)
                        operation.OA_ExpenseForWriteOffAccountsID = (int)supplyOperation.OA_ExpenseForWriteOffAccountsID;

                    if (supplyOperation.OA_IncomesAccountForSupplyID != null)
                        operation.OA_IncomesAccountForSupplyID = (int)supplyOperation.OA_IncomesAccountForSupplyID;

                    if (supplyOperation.OA_IncomesAccountForUntaxedID != null)
                        operation.OA_IncomesAccountForUntaxedID = (int)supplyOperation.OA_IncomesAccountForUntaxedID;

                    if (supplyOperation.OA_IncomesAccountForZeroVATID != null)
                        operation.OA_IncomesAccountForZeroVATID = (int)supplyOperation.OA_IncomesAccountForZeroVATID;

                    if (supplyOperation.OA_ParentForBuyerAccountsID != null)
                        operation.OA_ParentForBuyerAccountsID = (int)supplyOperation.OA_ParentForBuyerAccountsID;

                    if (supplyOperation.OA_PayableExciseAccountsID != null)
                        operation.OA_PayableExciseAccountsID = (int)supplyOperation.OA_PayableExciseAccountsID;

                    if (supplyOperation.OA_PayableVATAccountsID != null)
                        operation.OA_PayableVATAccountsID = (int)supplyOperation.OA_PayableVATAccountsID;

                    if (supplyOperation.SalePriceType != null)
                        operation.SalePriceType = supplyOperation.SalePriceType;

                    if (supplyOperation.OA_SalePriceTypesID != null)
                        operation.OA_SalePriceTypesID = (int)supplyOperation.OA_SalePriceTypesID;

                    if (supplyOperation.Status != null)
                        operation.Status = supplyOperation.Status;

                    if (supplyOperation.OA_StatusID != null)
                        operation.OA_StatusID = (int)supplyOperation.OA_StatusID;

                    if (supplyOperation.ReceiverCode != null)
                        operation.ReceiverCode = supplyOperation.ReceiverCode;

                    if (supplyOperation.ReceiverID != null)
                        operation.ReceiverID = (int)supplyOperation.ReceiverID;

                    if (supplyOperation.ReceiverAddressesID != null)
                        operation.ReceiverAddressesID = (int)supplyOperation.ReceiverAddressesID;

                    if (supplyOperation.ReceiverAddress != null)
                        operation.ReceiverAddress = supplyOperation.ReceiverAddress;

                    if (supplyOperation.RS_TaxDocument_ID != null)
                        operation.RS_TaxDocument_ID = (int)supplyOperation.RS_TaxDocument_ID;

                    if (supplyOperation.RS_TaxDocument_Number != null)
                        operation.RS_TaxDocument_Number = supplyOperation.RS_TaxDocument_Number;

                    if (supplyOperation.RS_VAT_ID != null)
                        operation.RS_VAT_ID = (int)supplyOperation.RS_VAT_ID;

                    if (supplyOperation.RS_VAT_Number != null)
                        operation.RS_VAT_Number = supplyOperation.RS_VAT_Number;

                    if (supplyOperation.RS_Waybill_ID != null)
                        operation.RS_Waybill_ID = (int)supplyOperation.RS_Waybill_ID;

                    if (supplyOperation.RS_Waybill_Number != null)
                        operation.RS_Waybill_Number = supplyOperation.RS_Waybill_Number;

                    if (supplyOperation.SupplierAddress != null)
                        operation.SupplierAddress = supplyOperation.SupplierAddress;

                    if (supplyOperation.SupplierAddressesID != null)
                        operation.SupplierAddressesID = (int)supplyOperation.SupplierAddressesID;

                    // Item lines are written into the table returned by GetDataTableItems. The
                    // column names used below must match that table's schema exactly, because the
                    // DataRow string indexer throws on an unknown column.
                    DataTable items = operation.GetDataTableItems();
                    // Cleared so the new record holds exactly the lines sent in the request,
                    // whatever rows the table held after AddNew.
                    items.Clear();

                    // SupplyOperationItems must not be null: reading Count on a null list throws,
                    // and the catch block records it before BadRequest is returned. An empty list
                    // leaves the record with no item lines.
                    if (supplyOperation.SupplyOperationItems.Count > 0)
                    {
                        for (int i = 0; i < supplyOperation.SupplyOperationItems.Count; i++)
                        {
                            // add blank row
                            DataRow dr = items.NewRow();
                            // NewRow only creates a row with the table's schema. The row has to be
                            // added to Rows before it can be addressed by index.
                            items.Rows.Add(dr);

                            // The table was cleared above and each new row is appended last, so
                            // idx always equals i. For three request items, idx runs 0, 1, 2.
                            int idx = items.Rows.Count - 1;

                            // Each column is written only when the request value is non-null, so
                            // unset columns keep the new row's defaults. The value is stored in
                            // the DataRow as an object and must be convertible to the column's
                            // type, or the assignment throws.
                            if (supplyOperation.SupplyOperationItems[i].Code != null)
                                items.Rows[idx]["Code"] = supplyOperation.SupplyOperationItems[i].Code;

                            if(supplyOperation.SupplyOperationItems[i].OA_ItemsID != null)
                                items.Rows[idx]["OA_ItemsID"] = supplyOperation.SupplyOperationItems[i].OA_ItemsID;

                            if (supplyOperation.SupplyOperationItems[i].Quantity != null)
                                items.Rows[idx]["Quantity"] = supplyOperation.SupplyOperationItems[i].Quantity;

                            if (supplyOperation.SupplyOperationItems[i].Unit != null)
                                items.Rows[idx]["Unit"] = supplyOperation.SupplyOperationItems[i].Unit;

                            if (supplyOperation.SupplyOperationItems[i].OA_StockUnitsID != null)
                                items.Rows[idx]["OA_StockUnitsID"] = supplyOperation.SupplyOperationItems[i].OA_StockUnitsID;

                            if (supplyOperation.SupplyOperationItems[i].Price != null)
                                items.Rows[idx]["Price"] = supplyOperation.SupplyOperationItems[i].Price;

                            if (supplyOperation.SupplyOperationItems[i].Amount != null)
                                items.Rows[idx]["Amount"] = supplyOperation.SupplyOperationItems[i].Amount;

                            if (supplyOperation.SupplyOperationItems[i].VATRate != null)
                                items.Rows[idx]["VATRate"] = supplyOperation.SupplyOperationItems[i].VATRate;

                            if (supplyOperation.SupplyOperationItems[i].VAT != null)
                                items.Rows[idx]["VAT"] = supplyOperation.SupplyOperationItems[i].VAT;

                            if (supplyOperation.SupplyOperationItems[i].ExciseRate != null)
                                items.Rows[idx]["ExciseRate"] = supplyOperation.SupplyOperationItems[i].ExciseRate;

                            if (supplyOperation.SupplyOperationItems[i].Excise != null)
                                items.Rows[idx]["Excise"] = supplyOperation.SupplyOperationItems[i].Excise;

                            // Several columns use names with spaces. The string must match the
                            // DataTable column exactly, including spaces and case-insensitive
                            // spelling rules of DataColumnCollection.
                            if (supplyOperation.SupplyOperationItems[i].QuantityInRegisterUnit != null)
                                items.Rows[idx]["Quantity in register unit"] = supplyOperation.SupplyOperationItems[i].QuantityInRegisterUnit;

                            if (supplyOperation.SupplyOperationItems[i].RSItemCode != null)
                                items.Rows[idx]["RS item code"] = supplyOperation.SupplyOperationItems[i].RSItemCode;

                            if (supplyOperation.SupplyOperationItems[i].RSItemName != null)
                                items.Rows[idx]["RS item name"] = supplyOperation.SupplyOperationItems[i].RSItemName;

                            if (supplyOperation.SupplyOperationItems[i].RSItemUnit != null)
                                items.Rows[idx]["RS item unit"] = supplyOperation.SupplyOperationItems[i].RSItemUnit;

                            if (supplyOperation.SupplyOperationItems[i].RegisterParentAccount != null)
                                items.Rows[idx]["Register parent account"] = supplyOperation.SupplyOperationItems[i].RegisterParentAccount;

                            if (supplyOperation.SupplyOperationItems[i].RSItemVATType != null)
                                items.Rows[idx]["RS item VAT type"] = supplyOperation.SupplyOperationItems[i].RSItemVATType;

                            if (supplyOperation.SupplyOperationItems[i].FreeSupply != null)
                                items.Rows[idx]["Free supply"] = supplyOperation.SupplyOperationItems[i].FreeSupply;

                            if (supplyOperation.SupplyOperationItems[i].ItemSalePrice != null)
                                items.Rows[idx]["Item sale price"] = supplyOperation.SupplyOperationItems[i].ItemSalePrice;

                            if (supplyOperation.SupplyOperationItems[i].OA_CostCentreID != null)
                                items.Rows[idx]["OA_CostCentreID"] = supplyOperation.SupplyOperationItems[i].OA_CostCentreID;

                            if (supplyOperation.SupplyOperationItems[i].CostCentre != null)
                                items.Rows[idx]["Cost centre"] = supplyOperation.SupplyOperationItems[i].CostCentre;

                            if (supplyOperation.SupplyOperationItems[i].OA_AccountsIDExpenseAccount != null)
                                items.Rows[idx]["OA_AccountsIDExpenseAccount"] = supplyOperation.SupplyOperationItems[i].OA_AccountsIDExpenseAccount;

                            if (supplyOperation.SupplyOperationItems[i].ItemWriteOffExpenseAccount != null)
                                items.Rows[idx]["Item write-off expense account"] = supplyOperation.SupplyOperationItems[i].ItemWriteOffExpenseAccount;

                            if (supplyOperation.SupplyOperationItems[i].Comment != null)
                                items.Rows[idx]["Comment"] = supplyOperation.SupplyOperationItems[i].Comment;
                        }
                    }

                    // create entries
                    if (supplyOperation.CreateAccountingEntries != null)
                    { }
                    else
                        supplyOperation.CreateAccountingEntries = true;

                    // A null CreateAccountingEntries was set to true just above, so entries are
                    // generated unless the client explicitly sends false. The cast cannot fail
                    // here.
                    if ((bool)supplyOperation.CreateAccountingEntries == true)
                    {
                        // Existing entry rows are cleared first so CreateTransactionEntries builds
                        // them fresh from the current header and items, rather than adding to
                        // earlier rows.
                        DataTable entries = operation.GetDataTableTransactionEntries();
                        entries.Clear();

                        // create the entries into transaction entries data table
                        bool ok = operation.CreateTransactionEntries();

                        // no errors are generated at this point, all errors are addet to the data set
                        if (ok == false)
                        {
                            // CreateTransactionEntries reports problems by returning false with
                            // errors recorded in the data set, not by throwing. They are gathered
                            // here with TokenID and returned without calling Update, so nothing is
                            // saved.
                            Errors = tools.CombineErrors(dataBase, TokenID);

                            // on error do not update the record and return error messages
                            operation.Dispose();
                            // The object is disposed first, then the connection is closed and
                            // disposed, the same sequence used at the successful exit below.
                            dataBase.CloseDatabase();
                            dataBase.Dispose();
                            return BadRequest(Errors);
                        }
                    }

                    // try to update the database
                    bool result = operation.Update();

                    // Update reports failure by returning false. On false, control skips this
                    // block, disposes the object and reaches the shared BadRequest exit.
                    if (result)
                    {
                        // ReturnID pairs the record's key value with the name of its key field.
                        // Both are read from the object after Update, so the response reflects the
                        // object's state after saving.
                        ReturnID returnID = new ReturnID();
                        returnID.ID = operation.ID;
                        returnID.IDFieldName = operation.IDFieldName;

                        operation.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return Ok(returnID);
                    }

                    // object is no longer needed, dispose it
                    // all errors are logged into SQL database
                    operation.Dispose();
                }
            }
            catch (Exception exception)
            {
                // Any exception inside the try, including one thrown by a property setter or a
                // DataRow assignment, is recorded against dataBase with code -1 and the exception
                // message. Control then continues to the shared exit rather than rethrowing.
                tools.AddError(dataBase, -1, exception.Message, "", "", "SupplyOperationsController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Shared exit for every failure that did not return early: a failed Connect, a false
            // Update, or a caught exception. CombineErrors collects the errors recorded for this
            // token into one list.
            Errors = tools.CombineErrors(dataBase, TokenID);

            dataBase.CloseDatabase();
            dataBase.Dispose();

            // BadRequest (400) is returned for validation and unexpected failures alike. Callers
            // can tell them apart only through the error list.
            return BadRequest(Errors);
        }


        /// <summary>
        /// Updates an existing supply operation identified by OA_TransactionsID. Unlike POST, it
        /// first loads the record with Get and then applies only the non-null header values over
        /// it. Item lines are edited in place: lines with an OA_ManagerialEntriesID are matched to
        /// existing rows and updated or deleted, lines without one are appended, and ClearItems can
        /// empty the table first.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutSupplyOperation(SupplyOperationInputUpdate supplyOperation)
        {
            // General variables
            DataBase dataBase;
            string WorkStation = "";
            string IPAddress = "";
            string TokenID = "";
            DateTime toDay = DateTime.MinValue;
            List<Error> Errors = new List<Error>();
            dataBase = new DataBase();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                if (logOn.Connect(supplyOperation.Token, ref dataBase, ref TokenID))
                {
                    // create object
                    OA_BusinessObject.SupplyOperation operation = new OA_BusinessObject.SupplyOperation();

                    // Get loads the stored record into the object on dataBase. It must succeed
                    // before any property is set, because the assignments below overwrite values
                    // of that loaded record.
                    bool ok = operation.Get(supplyOperation.OA_TransactionsID, dataBase, false);
                    // If Get fails, BadRequest is returned immediately with the errors Get
                    // recorded, and nothing is changed.
                    if (ok == false)
                    {
                        // error generated and added to data set, which is then saved into database
                        Errors = tools.CombineErrors(dataBase, TokenID);

                        operation.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return BadRequest(Errors);
                    }

                    // set fields
                    if (supplyOperation.BuyerCode != null)
                        operation.BuyerCode = supplyOperation.BuyerCode;

                    if (supplyOperation.BuyerID != null)
                        operation.BuyerID = (int)supplyOperation.BuyerID;

                    if (supplyOperation.CostCentreName != null)
                        operation.CostCentreName = supplyOperation.CostCentreName;

                    if (supplyOperation.OA_CostCentreID != null)
                        operation.OA_CostCentreID = (int)supplyOperation.OA_CostCentreID;

                    if (supplyOperation.Currency != null)
                        operation.Currency = supplyOperation.Currency;

                    if (supplyOperation.OA_CurrenciesID != null)
                        operation.OA_CurrenciesID = (int)supplyOperation.OA_CurrenciesID;

                    if (supplyOperation.IsRateFixed != null)
                        operation.IsRateFixed = (bool)supplyOperation.IsRateFixed;

                    // As in POST, Rate is honoured only when IsRateFixed is true on the object.
                    // When the request omits IsRateFixed, that flag comes from the stored record:
                    // a stored fixed rate plus Rate=2.0 in the request updates the rate to 2.0.
                    if (supplyOperation.Rate != null && operation.IsRateFixed)
                        operation.Rate = (double)supplyOperation.Rate.Value;

                    if (supplyOperation.DocumentComment != null)
                        operation.DocumentComment = supplyOperation.DocumentComment;

                    if (supplyOperation.DocumentDate != null)
                        operation.DocumentDate = (DateTime)supplyOperation.DocumentDate;

                    if (supplyOperation.DocumentNumber != null)
                        operation.TransactionDocumentNumber = supplyOperation.DocumentNumber;

                    // On update, omitting DueDate does not leave it unchanged: the else branch
                    // sets IsDueDateNULL on the loaded record.
                    if (supplyOperation.DueDate != null)
                    {
                        operation.DueDate = (DateTime)supplyOperation.DueDate;
                    }
                    else
                    {
                        operation.IsDueDateNULL = true;
                    }

                    if (supplyOperation.ExpenseAccountForFixedAssetWriteOff != null)
                        operation.ExpenseAccountForFixedAssetWriteOff = supplyOperation.ExpenseAccountForFixedAssetWriteOff;

                    if (supplyOperation.ExpenseAccountForFreeSupply != null)
                        operation.ExpenseAccountForFreeSupply = supplyOperation.ExpenseAccountForFreeSupply;

                    if (supplyOperation.ExpenseForWriteOffAccount != null)
                        operation.ExpenseForWriteOffAccount = supplyOperation.ExpenseForWriteOffAccount;

                    if (supplyOperation.IncomesAccountForSupply != null)
                        operation.IncomesAccountForSupply = supplyOperation.IncomesAccountForSupply;

                    if (supplyOperation.IncomesAccountForUntaxed != null)
                        operation.IncomesAccountForUntaxed = supplyOperation.IncomesAccountForUntaxed;

                    if (supplyOperation.IncomesAccountForZeroVAT != null)
                        operation.IncomesAccountForZeroVAT = supplyOperation.IncomesAccountForZeroVAT;

                    if (supplyOperation.ParentForBuyerAccount != null)
                        operation.ParentForBuyerAccount = supplyOperation.ParentForBuyerAccount;

                    if (supplyOperation.PayableExciseAccount != null)
                        operation.PayableExciseAccount = supplyOperation.PayableExciseAccount;

                    if (supplyOperation.PayableVATAccount != null)
                        operation.PayableVATAccount = supplyOperation.PayableVATAccount;

                    if (supplyOperation.OA_ExpenseAccountForFixedAssetWriteOffID != null)
                        operation.OA_ExpenseAccountForFixedAssetWriteOffID = (int)supplyOperation.OA_ExpenseAccountForFixedAssetWriteOffID;

                    if (supplyOperation.OA_ExpenseAccountForFreeSupplyID != null)
                        operation.OA_ExpenseAccountForFreeSupplyID = (int)supplyOperation.OA_ExpenseAccountForFreeSupplyID;

                    if (supplyOperation.OA_ExpenseForWriteOffAccountsID != null)
                        operation.OA_ExpenseForWriteOffAccountsID = (int)supplyOperation.OA_ExpenseForWriteOffAccountsID;

                    if (supplyOperation.OA_IncomesAccountForSupplyID != null)
                        operation.OA_IncomesAccountForSupplyID = (int)supplyOperation.OA_IncomesAccountForSupplyID;

                    if (supplyOperation.OA_IncomesAccountForUntaxedID != null)
                        operation.OA_IncomesAccountForUntaxedID = (int)supplyOperation.OA_IncomesAccountForUntaxedID;

                    if (supplyOperation.OA_IncomesAccountForZeroVATID != null)
                        operation.OA_IncomesAccountForZeroVATID = (int)supplyOperation.OA_IncomesAccountForZeroVATID;

                    if (supplyOperation.OA_ParentForBuyerAccountsID != null)
                        operation.OA_ParentForBuyerAccountsID = (int)supplyOperation.OA_ParentForBuyerAccountsID;

                    if (supplyOperation.OA_PayableExciseAccountsID != null)
                        operation.OA_PayableExciseAccountsID = (int)supplyOperation.OA_PayableExciseAccountsID;

                    if (supplyOperation.OA_PayableVATAccountsID != null)
                        operation.OA_PayableVATAccountsID = (int)supplyOperation.OA_PayableVATAccountsID;

                    if (supplyOperation.Status != null)
                        operation.Status = supplyOperation.Status;

                    if (supplyOperation.OA_StatusID != null)
                        operation.OA_StatusID = (int)supplyOperation.OA_StatusID;

                    if (supplyOperation.ReceiverCode != null)
                        operation.ReceiverCode = supplyOperation.ReceiverCode;

                    if (supplyOperation.ReceiverID != null)
                        operation.ReceiverID = (int)supplyOperation.ReceiverID;

                    if (supplyOperation.ReceiverAddress != null)
                        operation.ReceiverAddress = supplyOperation.ReceiverAddress;

                    if (supplyOperation.ReceiverAddressesID != null)
                        operation.ReceiverAddressesID = (int)supplyOperation.ReceiverAddressesID;

                    if (supplyOperation.RS_TaxDocument_ID != null)
                        operation.RS_TaxDocument_ID = (int)supplyOperation.RS_TaxDocument_ID;

                    if (supplyOperation.RS_TaxDocument_Number != null)
                        operation.RS_TaxDocument_Number = supplyOperation.RS_TaxDocument_Number;

                    if (supplyOperation.RS_VAT_ID != null)
                        operation.RS_VAT_ID = (int)supplyOperation.RS_VAT_ID;

                    if (supplyOperation.RS_VAT_Number != null)
                        operation.RS_VAT_Number = supplyOperation.RS_VAT_Number;

                    if (supplyOperation.RS_Waybill_ID != null)
                        operation.RS_Waybill_ID = (int)supplyOperation.RS_Waybill_ID;

                    if (supplyOperation.RS_Waybill_Number != null)
                        operation.RS_Waybill_Number = supplyOperation.RS_Waybill_Number;

                    if (supplyOperation.SalePriceType != null)
                        operation.SalePriceType = supplyOperation.SalePriceType;

                    if (supplyOperation.OA_SalePriceTypesID != null)
                        operation.OA_SalePriceTypesID = (int)supplyOperation.OA_SalePriceTypesID;

                    if (supplyOperation.SupplierAddress != null)
                        operation.SupplierAddress = supplyOperation.SupplierAddress;

                    if (supplyOperation.SupplierAddressesID != null)
                        operation.SupplierAddressesID = (int)supplyOperation.SupplierAddressesID;

                    // Unlike POST, the loaded item rows are kept unless ClearItems is true, so a
                    // PUT can patch individual lines.
                    DataTable items = operation.GetDataTableItems();

                    // ClearItems is compared with true, so null and false both keep the rows.
                    // After clearing, the table holds no rows, so any request line that carries an
                    // existing OA_ManagerialEntriesID has no row left to match.
                    if (supplyOperation.ClearItems == true)
                        items.Clear();

                    // As in POST, the list must be non-null.
                    if (supplyOperation.SupplyOperationItems.Count > 0)
                    {
                        int idx = items.Rows.Count - 1;

                        for (int i = 0; i < supplyOperation.SupplyOperationItems.Count; i++)
                        {
                            // Each request line is routed by its OA_ManagerialEntriesID, converted
                            // through its string form by Tools.GetIntValue. A result of 0 means a
                            // new line; any other value names an existing row.
                            int OA_ManagerialEntriesID = Tools.GetIntValue(supplyOperation.SupplyOperationItems[i].OA_ManagerialEntriesID.ToString());

                            // Example: lines with ids 0, 57 and 58 append a new row, look up the
                            // row for 57, and look up the row for 58, in that order. idx is set by
                            // whichever branch runs, before any column is written.
                            if (OA_ManagerialEntriesID == 0)
                            {
                                // add blank row
                                DataRow dr = items.NewRow();

                                // The new row is appended at the end, so after the Add its index
                                // is Count - 1.
                                items.Rows.Add(dr);

                                idx = items.Rows.Count - 1;
                            }
                            else
                            {
                                // Searches the OA_ManagerialEntriesID column for the id. The code
                                // treats a return of -1 as not found.
                                idx = Tools.FindInDataTable(items, "OA_ManagerialEntriesID", OA_ManagerialEntriesID.ToString(), 0, false);

                                if (idx == -1)
                                {
                                    // An id that is not in the table stops the whole update. The
                                    // error is recorded with the id and the transaction id in its
                                    // message, and BadRequest is returned without Update being
                                    // called, so edits already made to earlier lines are not
                                    // persisted.
                                    tools.AddError(dataBase, -1, "OA_ManagerialEntriesID=" + OA_ManagerialEntriesID.ToString() + " not found in Items list!  Order From Byuer (OA_TransactionsID=" + supplyOperation.OA_TransactionsID.ToString() + ").", "", "", "supplyOperationController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    Errors = tools.CombineErrors(dataBase, TokenID);

                                    dataBase.Dispose();
                                    dataBase.CloseDatabase();
                                    dataBase.Dispose();
                                    return BadRequest(Errors);
                                }
                                else
                                {
                                    // DeleteRow is consulted only for lines that matched an
                                    // existing row. On a new line (id 0) it is not read, and the
                                    // line is added.
                                    if (Tools.GetBooleanValue(supplyOperation.SupplyOperationItems[i].DeleteRow.ToString()))
                                    {
                                        // Delete marks the row for removal. Writing to a deleted
                                        // row throws, so continue skips the column assignments,
                                        // and any other values sent on that line are ignored.
                                        items.Rows[idx].Delete();
                                        continue;
                                    }
                                }
                            }

                            // Column writes follow the same rule as in POST: only non-null request
                            // values replace what the row holds. On a matched row, omitted columns
                            // keep their stored values.
                            if (supplyOperation.SupplyOperationItems[i].Code != null)
                                items.Rows[idx]["Code"] = supplyOperation.SupplyOperationItems[i].Code;

                            if(supplyOperation.SupplyOperationItems[i].OA_ItemsID != null)
                                items.Rows[idx]["OA_ItemsID"] = supplyOperation.SupplyOperationItems[i].OA_ItemsID;

                            if (supplyOperation.SupplyOperationItems[i].Quantity != null)
                                items.Rows[idx]["Quantity"] = supplyOperation.SupplyOperationItems[i].Quantity;

                            if (supplyOperation.SupplyOperationItems[i].Unit != null)
                                items.Rows[idx]["Unit"] = supplyOperation.SupplyOperationItems[i].Unit;

                            if (supplyOperation.SupplyOperationItems[i].OA_StockUnitsID != null)
                                items.Rows[idx]["OA_StockUnitsID"] = supplyOperation.SupplyOperationItems[i].OA_StockUnitsID;

                            if (supplyOperation.SupplyOperationItems[i].Price != null)
                                items.Rows[idx]["Price"] = supplyOperation.SupplyOperationItems[i].Price;

                            if (supplyOperation.SupplyOperationItems[i].Amount != null)
                                items.Rows[idx]["Amount"] = supplyOperation.SupplyOperationItems[i].Amount;

                            if (supplyOperation.SupplyOperationItems[i].VATRate != null)
                                items.Rows[idx]["VATRate"] = supplyOperation.SupplyOperationItems[i].VATRate;

                            if (supplyOperation.SupplyOperationItems[i].VAT != null)
                                items.Rows[idx]["VAT"] = supplyOperation.SupplyOperationItems[i].VAT;

                            if (supplyOperation.SupplyOperationItems[i].ExciseRate != null)
                                items.Rows[idx]["ExciseRate"] = supplyOperation.SupplyOperationItems[i].ExciseRate;

                            if (supplyOperation.SupplyOperationItems[i].Excise != null)
                                items.Rows[idx]["Excise"] = supplyOperation.SupplyOperationItems[i].Excise;

                            if (supplyOperation.SupplyOperationItems[i].QuantityInRegisterUnit != null)
                                items.Rows[idx]["Quantity in register unit"] = supplyOperation.SupplyOperationItems[i].QuantityInRegisterUnit;

                            if (supplyOperation.SupplyOperationItems[i].RSItemCode != null)
                                items.Rows[idx]["RS item code"] = supplyOperation.SupplyOperationItems[i].RSItemCode;

                            if (supplyOperation.SupplyOperationItems[i].RSItemName != null)
                                items.Rows[idx]["RS item name"] = supplyOperation.SupplyOperationItems[i].RSItemName;

                            if (supplyOperation.SupplyOperationItems[i].RSItemUnit != null)
                                items.Rows[idx]["RS item unit"] = supplyOperation.SupplyOperationItems[i].RSItemUnit;

                            if (supplyOperation.SupplyOperationItems[i].RegisterParentAccount != null)
                                items.Rows[idx]["Register parent account"] = supplyOperation.SupplyOperationItems[i].RegisterParentAccount;

                            if (supplyOperation.SupplyOperationItems[i].RSItemVATType != null)
                                items.Rows[idx]["RS item VAT type"] = supplyOperation.SupplyOperationItems[i].RSItemVATType;

                            if (supplyOperation.SupplyOperationItems[i].FreeSupply != null)
                                items.Rows[idx]["Free supply"] = supplyOperation.SupplyOperationItems[i].FreeSupply;

                            if (supplyOperation.SupplyOperationItems[i].ItemSalePrice != null)
                                items.Rows[idx]["Item sale price"] = supplyOperation.SupplyOperationItems[i].ItemSalePrice;

                            if (supplyOperation.SupplyOperationItems[i].OA_CostCentreID != null)
                                items.Rows[idx]["OA_CostCentreID"] = supplyOperation.SupplyOperationItems[i].OA_CostCentreID;

                            if (supplyOperation.SupplyOperationItems[i].CostCentre != null)
                                items.Rows[idx]["Cost centre"] = supplyOperation.SupplyOperationItems[i].CostCentre;

                            if (supplyOperation.SupplyOperationItems[i].OA_AccountsIDExpenseAccount != null)
                                items.Rows[idx]["OA_AccountsIDExpenseAccount"] = supplyOperation.SupplyOperationItems[i].OA_AccountsIDExpenseAccount;

                            if (supplyOperation.SupplyOperationItems[i].ItemWriteOffExpenseAccount != null)
                                items.Rows[idx]["Item write-off expense account"] = supplyOperation.SupplyOperationItems[i].ItemWriteOffExpenseAccount;

                            if (supplyOperation.SupplyOperationItems[i].Comment != null)
                                items.Rows[idx]["Comment"] = supplyOperation.SupplyOperationItems[i].Comment;
                        }
                    }

                    // AcceptChanges commits the table's pending edits. Rows marked deleted are
                    // removed from Rows, and each remaining row's RowState becomes Unchanged.
                    items.AcceptChanges();

                    // create entries
                    if (supplyOperation.CreateAccountingEntries != null)
                    { }
                    else
                        supplyOperation.CreateAccountingEntries = true;

                    // As in POST, entries are regenerated unless the client sends
                    // CreateAccountingEntries=false.
                    if ((bool)supplyOperation.CreateAccountingEntries == true)
                    {
                        // Clearing first means the new entries reflect the items after this
                        // request's edits, with no leftover rows from before.
                        DataTable entries = operation.GetDataTableTransactionEntries();
                        entries.Clear();

                        // create the entries into transaction entries data table
                        ok = operation.CreateTransactionEntries();

                        // no errors are generated at this point, all errors are addet to the data set
                        if (ok == false)
                        {
                            // Errors from entry generation abort before Update, so the stored
                            // record, its items and its entries stay as they were.
                            Errors = tools.CombineErrors(dataBase, TokenID);

                            // on error do not update the record and return error messages
                            operation.Dispose();
                            dataBase.CloseDatabase();
                            dataBase.Dispose();
                            return BadRequest(Errors);
                        }
                    }

                    // try to update the database
                    bool result = operation.Update();

                    // Success returns the record's ID and key field name, the same response shape
                    // as POST and DELETE.
                    if (result)
                    {
                        ReturnID returnID = new ReturnID();
                        returnID.ID = operation.ID;
                        returnID.IDFieldName = operation.IDFieldName;

                        operation.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return Ok(returnID);
                    }

                    // object is no longer needed, dispose it
                    // all errors are logged into SQL database
                    operation.Dispose();
                }
            }
            catch (Exception exception)
            {
                // Exceptions are recorded the same way as in POST, with this action's label as the
                // method name, and then handled by the shared exit.
                tools.AddError(dataBase, -1, exception.Message, "", "", "SupplyOperationsController", "PutTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // error generated and added to data set, which is then saved into database
            Errors = tools.CombineErrors(dataBase, TokenID);

            // Closing comes after CombineErrors, which takes dataBase as an argument.
            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(Errors);
        }


        /// <summary>
        /// Deletes the supply operation identified by OA_TransactionsID. The business object's
        /// Delete method carries out the whole removal; there is no load-and-edit step here.
        /// Success returns the same ReturnID shape as the other actions.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteSupplyOperation(SupplyOperationInputDelete supplyOperation)
        {
            // General variables
            DataBase dataBase;
            string WorkStation = "";
            string IPAddress = "";
            string TokenID = "";
            DateTime toDay = DateTime.MinValue;
            List<Error> Errors = new List<Error>();
            dataBase = new DataBase();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // As in the other actions, a failed Connect skips straight to the shared error
                // exit.
                if (logOn.Connect(supplyOperation.Token, ref dataBase, ref TokenID))
                {
                    // create object
                    OA_BusinessObject.SupplyOperation operation = new OA_BusinessObject.SupplyOperation();

                    // Delete receives the id and the open database directly and reports its result
                    // as a bool. A false result falls through to the shared exit with whatever
                    // errors it recorded.
                    bool ok = operation.Delete(supplyOperation.OA_TransactionsID, dataBase, false);

                    if (ok)
                    {
                        // ID and IDFieldName are read from the object after Delete returns, so the
                        // response carries the values the object holds at that point.
                        ReturnID returnID = new ReturnID();
                        returnID.ID = operation.ID;
                        returnID.IDFieldName = operation.IDFieldName;

                        operation.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();
                        return Ok(returnID);
                    }

                    // object is no longer needed, dispose it
                    // all errors are logged into SQL database
                    operation.Dispose();
                }
            }
            catch (Exception exception)
            {
                // Exceptions from Delete or Connect are recorded against dataBase with code -1 and
                // end at the shared BadRequest exit.
                tools.AddError(dataBase, -1, exception.Message, "", "", "SupplyOperationsController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // error generated and added to data set, which is then saved into database
            Errors = tools.CombineErrors(dataBase, TokenID);

            // On the failure path too, the connection is closed and disposed only after the errors
            // have been combined.
            dataBase.CloseDatabase();
            dataBase.Dispose();

            // A failed delete, a failed logon and a caught exception all produce the same 400
            // response with the combined error list.
            return BadRequest(Errors);
        }
    }
}
