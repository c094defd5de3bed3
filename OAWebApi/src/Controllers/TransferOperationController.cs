/*
 * Exposes HTTP create, update and delete endpoints for transfer operations, each following the
 * same sequence: open a `DataBase`, authenticate the request token through `LogOn.Connect`, work
 * on an `OA_BusinessObject.TransferOperation`, then close and dispose the database before
 * returning. Create and update copy only the header fields and item-row fields that the caller
 * actually supplied onto the business object and its item `DataTable`. By default they then
 * rebuild the accounting entries and call `Update`. Every failure, including a failed connect, a
 * failed business-object call or a caught exception, ends in the shared tail that turns the errors
 * gathered by `Tools.CombineErrors` into a 400 response. A successful call returns a `ReturnID`
 * holding the record's ID and ID field name.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Routed as api/TransferOperation. The HTTP verb chooses the action: POST creates, PUT updates
    /// and DELETE removes.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class TransferOperationController : ControllerBase
    {
        /// <summary>
        /// Injected logger; the actions record their errors through `Tools.AddError` rather than
        /// through this field.
        /// </summary>
        private readonly ILogger<TransferOperationController> _logger;


        public TransferOperationController(ILogger<TransferOperationController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a new transfer operation from the request body and returns 200 with its
        /// `ReturnID` only when `to.Update()` succeeds. Every other path ends in `BadRequest` with
        /// the combined error list.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostTransferOperation(TransferOperationInputAdd transferOperation)
        {
            DataBase DB;
            string Sqlstr = "", JsonS = "", Token = "";
            short Cmd;
            int MESID = 0;
            DateTime LogOffTime = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // `DB` is created before the try block so that the catch block and the shared error
            // tail can log to it and close it, whichever step fails.
            DB = new DataBase();


            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                // `Connect` receives the request token and fills `DB` and `Token` by reference.
                // When it returns false, no business object is created and control goes straight
                // to the error tail below.
                if (LO.Connect(transferOperation.Token, ref DB, ref Token))
                {
                    OA_BusinessObject.TransferOperation to = new OA_BusinessObject.TransferOperation();
                    // `AddNew` must run before any property or item assignment, because it puts
                    // the object into insert mode against this connection.
                    to.AddNew(DB);

                    // Each header field is copied only when the caller supplied it, so an omitted
                    // field keeps the value that `AddNew` assigned. The same pattern repeats for
                    // every field below.
                    if (transferOperation.CostCentreFrom != null)
                    {
                        to.CostCentreFrom = transferOperation.CostCentreFrom;
                    }

                    if (transferOperation.CostCentreTo != null)
                    {
                        to.CostCentreTo = transferOperation.CostCentreTo;
                    }

                    if (transferOperation.OA_CostCentreID != null)
                    {
                        // Nullable ints are cast only after the null check, so the cast here
                        // cannot throw.
                        to.OA_CostCentreID = (int)transferOperation.OA_CostCentreID;
                    }
                    if (transferOperation.ToOA_CostCentreID != null)
                    {
                        to.ToOA_CostCentreID = (int)transferOperation.ToOA_CostCentreID;
                    }

                    if (transferOperation.DocumentComment != null)
                    {
                        to.DocumentComment = transferOperation.DocumentComment;
                    }

                    if (transferOperation.DocumentDate != null)
                    {
                        to.DocumentDate = (DateTime)transferOperation.DocumentDate;
                    }

                    if (transferOperation.DocumentNumber != null)
                    {
                        // The request's `DocumentNumber` is stored in `TransactionDocumentNumber`
                        // on the business object.
                        to.TransactionDocumentNumber = transferOperation.DocumentNumber;
                    }

                    if (transferOperation.SalePriceType != null)
                    {
                        to.SalePriceType = transferOperation.SalePriceType;
                    }

                    if (transferOperation.OA_SalePriceTypesID != null)
                    {
                        to.OA_SalePriceTypesID = (int)transferOperation.OA_SalePriceTypesID;
                    }

                    if (transferOperation.Status != null)
                    {
                        to.Status = transferOperation.Status;
                    }

                    if (transferOperation.OA_StatusID != null)
                    {
                        to.OA_StatusID = (int)transferOperation.OA_StatusID;
                    }
                    
                    if (transferOperation.RS_TaxDocument_ID != null)
                    {
                        to.RS_TaxDocument_ID = (int)transferOperation.RS_TaxDocument_ID;
                    }

                    if(transferOperation.RS_TaxDocument_Number != null)
                    {
                        to.RS_TaxDocument_Number = transferOperation.RS_TaxDocument_Number;
                    }

                    if (transferOperation.RS_Waybill_ID != null)
                    {
                        to.RS_Waybill_ID = (int)transferOperation.RS_Waybill_ID;
                    }    

                    if(transferOperation.RS_Waybill_Number != null)
                    {
                        to.RS_Waybill_Number = transferOperation.RS_Waybill_Number;
                    }    

                    // The item table belongs to the business object, so rows added here are what
                    // `CreateTransactionEntries` and `Update` later read. It is cleared first so
                    // that a new document starts with only the rows sent in this request.
                    DataTable items = to.GetDataTableItems();
                    items.Clear();

                    DataRow item;
                    int Row;
                    // An empty item list leaves the table with no rows after the clear, and the
                    // header is still saved.
                    if (transferOperation.TransferOperationItems.Count > 0)
                    {
                        for (int i = 0; i < transferOperation.TransferOperationItems.Count; i++)
                        {
                            item = items.NewRow();
                            // The row is added to the table before its fields are filled. `Row`
                            // then indexes the row just appended; for example, the third item goes
                            // into an emptied table at index 2.
                            items.Rows.Add(item);
                            Row = items.Rows.Count - 1;
                            // Only non-null item fields are written, so an omitted column keeps
                            // whatever default `NewRow` gave it.
                            if (transferOperation.TransferOperationItems[i].Code != null)
                            {
                                items.Rows[Row]["Code"] = transferOperation.TransferOperationItems[i].Code;
                            }
                            if (transferOperation.TransferOperationItems[i].OA_ItemsID != null)
                            {
                                items.Rows[Row]["OA_ItemsID"] = transferOperation.TransferOperationItems[i].OA_ItemsID;
                            }
                            if (transferOperation.TransferOperationItems[i].Quantity != null)
                            {
                                items.Rows[Row]["Quantity"] = transferOperation.TransferOperationItems[i].Quantity;
                            }
                            if (transferOperation.TransferOperationItems[i].Unit != null)
                            {
                                items.Rows[Row]["Unit"] = transferOperation.TransferOperationItems[i].Unit;
                            }
                            if (transferOperation.TransferOperationItems[i].OA_StockUnitsID != null)
                            {
                                items.Rows[Row]["OA_StockUnitsID"] = transferOperation.TransferOperationItems[i].OA_StockUnitsID;
                            }
                            if (transferOperation.TransferOperationItems[i].Price != null)
                            {
                                items.Rows[Row]["Price"] = transferOperation.TransferOperationItems[i].Price;
                            }
                            if (transferOperation.TransferOperationItems[i].Amount != null)
                            {
                                items.Rows[Row]["Amount"] = transferOperation.TransferOperationItems[i].Amount;
                            }
                            if (transferOperation.TransferOperationItems[i].CostCentreFrom != null)
                            {
                                // Several column names contain spaces and differ from the model
                                // property names. The strings must match the item table's columns
                                // exactly, or the indexer throws and the catch block reports it.
                                items.Rows[Row]["Cost centre from"] = transferOperation.TransferOperationItems[i].CostCentreFrom;
                            }
                            if (transferOperation.TransferOperationItems[i].OA_CostCentreID != null)
                            {
                                items.Rows[Row]["OA_CostCentreID"] = transferOperation.TransferOperationItems[i].OA_CostCentreID;
                            }
                            if (transferOperation.TransferOperationItems[i].CostCentreTo != null)
                            {
                                items.Rows[Row]["Cost centre to"] = transferOperation.TransferOperationItems[i].CostCentreTo;
                            }
                            if (transferOperation.TransferOperationItems[i].ToOA_CostCentreID != null)
                            {
                                items.Rows[Row]["ToOA_CostCentreID"] = transferOperation.TransferOperationItems[i].ToOA_CostCentreID;
                            }
                            if (transferOperation.TransferOperationItems[i].QuantityInRegisterUnit != null)
                            {
                                items.Rows[Row]["Quantity in register unit"] = transferOperation.TransferOperationItems[i].QuantityInRegisterUnit;
                            }
                            if (transferOperation.TransferOperationItems[i].RegisterParentAccount != null)
                            {
                                items.Rows[Row]["Register parent account"] = transferOperation.TransferOperationItems[i].RegisterParentAccount;
                            }
                            if (transferOperation.TransferOperationItems[i].ParentAccountForDestinationItem != null)
                            {
                                items.Rows[Row]["Parent account for destination item"] = transferOperation.TransferOperationItems[i].ParentAccountForDestinationItem;
                            }
                            if (transferOperation.TransferOperationItems[i].RSItemCode != null)
                            {
                                items.Rows[Row]["RS item code"] = transferOperation.TransferOperationItems[i].RSItemCode;
                            }    
                            if(transferOperation.TransferOperationItems[i].RSItemName != null)
                            {
                                items.Rows[Row]["RS item name"] = transferOperation.TransferOperationItems[i].RSItemName;
                            }    
                            if(transferOperation.TransferOperationItems[i].RSItemUnit != null)
                            {
                                items.Rows[Row]["RS item unit"] = transferOperation.TransferOperationItems[i].RSItemUnit;
                            }    
                            if(transferOperation.TransferOperationItems[i].RSItemVATType != null)
                            {
                                items.Rows[Row]["RS item VAT type"] = transferOperation.TransferOperationItems[i].RSItemVATType;
                            }
                            if (transferOperation.TransferOperationItems[i].Comment != null)
                            {
                                items.Rows[Row]["Comment"] = transferOperation.TransferOperationItems[i].Comment;
                            }
                        }
                    }

                    // Accounting entries are created by default: an omitted flag is set to true
                    // here, so only an explicit false skips the block below.
                    if (transferOperation.CreateAccountingEntries == null)
                    {
                        transferOperation.CreateAccountingEntries = true;
                    }
                    if (transferOperation.CreateAccountingEntries != null && (bool)transferOperation.CreateAccountingEntries == true)
                    {
                        DataTable entries = to.GetDataTableTransactionEntries();
                        // Existing entry rows are cleared so that `CreateTransactionEntries`
                        // rebuilds them from the current items instead of adding to stale ones.
                        entries.Clear();

                        // This must run after all items are filled in, because the entries are
                        // built from the item table as it stands.
                        bool sucessfull = to.CreateTransactionEntries();
                        if (!sucessfull)
                        {
                            // On failure the errors are collected and the object and connection
                            // are released before the 400 is returned, so nothing is saved.
                            Errors = T.CombineErrors(DB, Token);
                            to.Dispose();
                            DB.CloseDatabase();
                            DB.Dispose();
                            return BadRequest(Errors);
                        }
                    }

                    // Persists the header, items and any generated entries. `ID` and `IDFieldName`
                    // are read afterwards so that the new record's key is returned.
                    bool Ok = to.Update();
                    if (Ok)
                    {
                        ReturnID rt = new ReturnID();
                        rt.ID = to.ID;
                        rt.IDFieldName = to.IDFieldName;
                        to.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return this.Ok(rt);
                    }
                    // A false return from `Update` falls out of the if, and the errors it recorded
                    // reach the client through the shared tail.
                    to.Dispose();
                }
            }
            catch (Exception e)
            {
                // The exception message is logged against `DB` with error code -1, so the
                // `CombineErrors` call below can include it in the response.
                T.AddError(DB, -1, e.Message, "", "", "TransferOperationsController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Shared failure tail, reached after a failed connect, a failed update or an
            // exception. The connection is always closed and disposed here before the 400 is
            // returned.
            Errors = T.CombineErrors(DB, Token);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }

        /// <summary>
        /// Updates an existing transfer operation that is loaded by `OA_TransactionsID`. Header
        /// fields are overwritten only when supplied. Items can be appended, edited in place or
        /// deleted, and the whole item list can optionally be cleared first.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutTransferOperation(TransferOperationInputUpdate transferOperation)
        {
            DataBase DB;
            string Sqlstr = "", JsonS = "", Token = "";
            short Cmd;
            DateTime LogOffTime = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            DB = new DataBase();


            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                // Token handling matches the POST action: a failed connect skips all work and ends
                // in the error tail.
                if (LO.Connect(transferOperation.Token, ref DB, ref Token))
                {
                    OA_BusinessObject.TransferOperation to = new OA_BusinessObject.TransferOperation();
                    // The existing record, with its item table, is loaded before any field is
                    // touched. If it is not found or cannot be loaded, the method returns 400
                    // immediately without modifying anything.
                    bool Ok = to.Get(transferOperation.OA_TransactionsID, DB, false);
                    if (!Ok)
                    {
                        Errors = T.CombineErrors(DB, Token);
                        to.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(Errors);
                    }

                    // Null means "leave unchanged" in this action, so a partial update needs to
                    // send only the fields it wants to change.
                    if (transferOperation.CostCentreFrom != null)
                    {
                        to.CostCentreFrom = transferOperation.CostCentreFrom;
                    }

                    if (transferOperation.CostCentreTo != null)
                    {
                        to.CostCentreTo = transferOperation.CostCentreTo;
                    }

                    if (transferOperation.OA_CostCentreID != null)
                    {
                        to.OA_CostCentreID = (int)transferOperation.OA_CostCentreID;
                    }
                    if (transferOperation.ToOA_CostCentreID != null)
                    {
                        to.ToOA_CostCentreID = (int)transferOperation.ToOA_CostCentreID;
                    }

                    if (transferOperation.DocumentComment != null)
                    {
                        to.DocumentComment = transferOperation.DocumentComment;
                    }

                    if (transferOperation.DocumentDate != null)
                    {
                        to.DocumentDate = (DateTime)transferOperation.DocumentDate;
                    }

                    if (transferOperation.DocumentNumber != null)
                    {
                        to.TransactionDocumentNumber = transferOperation.DocumentNumber;
                    }

                    if (transferOperation.SalePriceType != null)
                    {
                        to.SalePriceType = transferOperation.SalePriceType;
                    }

                    if (transferOperation.OA_SalePriceTypesID != null)
                    {
                        to.OA_SalePriceTypesID = (int)transferOperation.OA_SalePriceTypesID;
                    }

                    if (transferOperation.Status != null)
                    {
                        to.Status = transferOperation.Status;
                    }

                    if (transferOperation.OA_StatusID != null)
                    {
                        to.OA_StatusID = (int)transferOperation.OA_StatusID;
                    }

                    if (transferOperation.RS_TaxDocument_ID != null)
                    {
                        to.RS_TaxDocument_ID = (int)transferOperation.RS_TaxDocument_ID;
                    }

                    if (transferOperation.RS_TaxDocument_Number != null)
                    {
                        to.RS_TaxDocument_Number = transferOperation.RS_TaxDocument_Number;
                    }

                    if (transferOperation.RS_Waybill_ID != null)
                    {
                        to.RS_Waybill_ID = (int)transferOperation.RS_Waybill_ID;
                    }

                    if (transferOperation.RS_Waybill_Number != null)
                    {
                        to.RS_Waybill_Number = transferOperation.RS_Waybill_Number;
                    }

                    DataTable items = to.GetDataTableItems();
                    // Only an explicit `ClearItems` of true empties the loaded item list. When it
                    // is null or false, the request's items are merged into the existing rows.
                    if (transferOperation.ClearItems == true)
                    {
                        items.Clear();
                    }


                    DataRow item;
                    int Row = items.Rows.Count - 1;
                    if (transferOperation.TransferOperationItems.Count > 0)
                    {
                        for (int i = 0; i < transferOperation.TransferOperationItems.Count; i++)
                        {
                            // Each request item is routed by its `OA_ManagerialEntriesID`. When
                            // that converts to 0 the item becomes a new row; any other value must
                            // match an existing row.
                            int MEID = Tools.GetIntValue(transferOperation.TransferOperationItems[i].OA_ManagerialEntriesID.ToString());
                            if (MEID == 0)
                            {
                                item = items.NewRow();
                                items.Rows.Add(item);
                                Row = items.Rows.Count - 1;
                            }
                            else
                            {
                                // Looks up the existing row by its managerial-entry ID, and -1 is
                                // treated as not found. For example, MEID 57 edits the row whose
                                // `OA_ManagerialEntriesID` is 57.
                                Row = Tools.FindInDataTable(items, "OA_ManagerialEntriesID", MEID.ToString(), 0, false);
                                if (Row == -1)
                                {
                                    // An unknown ID stops the whole request: the error names the
                                    // missing ID and the transaction, and the method returns 400
                                    // before any change is saved.
                                    T.AddError(DB, -1, "OA_ManagerialEntriesID=" + MEID.ToString() + " not found in Items list!  Order From Byuer (OA_TransactionsID=" + transferOperation.OA_TransactionsID.ToString() + ").", "", "", "transferOperationController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    Errors = T.CombineErrors(DB, Token);
                                    DB.Dispose();
                                    DB.CloseDatabase();
                                    DB.Dispose();
                                    return BadRequest(Errors);
                                }

                                // `DeleteRow` is honoured only for rows that already exist; for a
                                // new row (MEID 0) the flag is never read.
                                if (Tools.GetBooleanValue(transferOperation.TransferOperationItems[i].DeleteRow.ToString()))
                                {
                                    // The row is only marked deleted, and `continue` skips the
                                    // field copies, which would otherwise write to a deleted row.
                                    items.Rows[Row].Delete();
                                    continue;
                                }
                            }

                            // For both new and matched rows, only the supplied fields are written,
                            // so an edit can change a single column such as `Quantity` and leave
                            // the others as loaded.
                            if (transferOperation.TransferOperationItems[i].Code != null)
                            {
                                items.Rows[Row]["Code"] = transferOperation.TransferOperationItems[i].Code;
                            }
                            if (transferOperation.TransferOperationItems[i].OA_ItemsID != null)
                            {
                                items.Rows[Row]["OA_ItemsID"] = transferOperation.TransferOperationItems[i].OA_ItemsID;
                            }
                            if (transferOperation.TransferOperationItems[i].Quantity != null)
                            {
                                items.Rows[Row]["Quantity"] = transferOperation.TransferOperationItems[i].Quantity;
                            }
                            if (transferOperation.TransferOperationItems[i].Unit != null)
                            {
                                items.Rows[Row]["Unit"] = transferOperation.TransferOperationItems[i].Unit;
                            }
                            if (transferOperation.TransferOperationItems[i].OA_StockUnitsID != null)
                            {
                                items.Rows[Row]["OA_StockUnitsID"] = transferOperation.TransferOperationItems[i].OA_StockUnitsID;
                            }
                            if (transferOperation.TransferOperationItems[i].Price != null)
                            {
                                items.Rows[Row]["Price"] = transferOperation.TransferOperationItems[i].Price;
                            }
                            if (transferOperation.TransferOperationItems[i].Amount != null)
                            {
                                items.Rows[Row]["Amount"] = transferOperation.TransferOperationItems[i].Amount;
                            }
                            if (transferOperation.TransferOperationItems[i].CostCentreFrom != null)
                            {
                                items.Rows[Row]["Cost centre from"] = transferOperation.TransferOperationItems[i].CostCentreFrom;
                            }
                            if (transferOperation.TransferOperationItems[i].OA_CostCentreID != null)
                            {
                                items.Rows[Row]["OA_CostCentreID"] = transferOperation.TransferOperationItems[i].OA_CostCentreID;
                            }
                            if (transferOperation.TransferOperationItems[i].CostCentreTo != null)
                            {
                                items.Rows[Row]["Cost centre to"] = transferOperation.TransferOperationItems[i].CostCentreTo;
                            }
                            if (transferOperation.TransferOperationItems[i].ToOA_CostCentreID != null)
                            {
                                items.Rows[Row]["ToOA_CostCentreID"] = transferOperation.TransferOperationItems[i].ToOA_CostCentreID;
                            }
                            if (transferOperation.TransferOperationItems[i].QuantityInRegisterUnit != null)
                            {
                                items.Rows[Row]["Quantity in register unit"] = transferOperation.TransferOperationItems[i].QuantityInRegisterUnit;
                            }
                            if (transferOperation.TransferOperationItems[i].RegisterParentAccount != null)
                            {
                                items.Rows[Row]["Register parent account"] = transferOperation.TransferOperationItems[i].RegisterParentAccount;
                            }
                            if (transferOperation.TransferOperationItems[i].ParentAccountForDestinationItem != null)
                            {
                                items.Rows[Row]["Parent account for destination item"] = transferOperation.TransferOperationItems[i].ParentAccountForDestinationItem;
                            }
                            if (transferOperation.TransferOperationItems[i].RSItemCode != null)
                            {
                                items.Rows[Row]["RS item code"] = transferOperation.TransferOperationItems[i].RSItemCode;
                            }
                            if (transferOperation.TransferOperationItems[i].RSItemName != null)
                            {
                                items.Rows[Row]["RS item name"] = transferOperation.TransferOperationItems[i].RSItemName;
                            }
                            if (transferOperation.TransferOperationItems[i].RSItemUnit != null)
                            {
                                items.Rows[Row]["RS item unit"] = transferOperation.TransferOperationItems[i].RSItemUnit;
                            }
                            if (transferOperation.TransferOperationItems[i].RSItemVATType != null)
                            {
                                items.Rows[Row]["RS item VAT type"] = transferOperation.TransferOperationItems[i].RSItemVATType;
                            }
                            if (transferOperation.TransferOperationItems[i].Comment != null)
                            {
                                items.Rows[Row]["Comment"] = transferOperation.TransferOperationItems[i].Comment;
                            }
                        }
                    }

                    // `AcceptChanges` commits the edits in the table and removes rows marked
                    // deleted. This makes deletions disappear from the table before the entries
                    // are rebuilt and before `Update` runs.
                    items.AcceptChanges();
                    // As in the POST action, entries are rebuilt unless the caller explicitly
                    // sends false.
                    if (transferOperation.CreateAccountingEntries == null)
                    {
                        transferOperation.CreateAccountingEntries = true;
                    }
                    if (transferOperation.CreateAccountingEntries != null && (bool)transferOperation.CreateAccountingEntries == true)
                    {
                        DataTable entries = to.GetDataTableTransactionEntries();
                        // Old entry rows are discarded so that the rebuilt entries reflect the
                        // merged item list rather than the stored one.
                        entries.Clear();

                        bool sucessfull = to.CreateTransactionEntries();
                        if (!sucessfull)
                        {
                            Errors = T.CombineErrors(DB, Token);
                            to.Dispose();
                            DB.CloseDatabase();
                            DB.Dispose();
                            return BadRequest(Errors);
                        }
                    }

                    // Saves the merged document. On success the loaded record's `ID` and
                    // `IDFieldName` are returned.
                    Ok = to.Update();
                    if (Ok)
                    {
                        ReturnID rt = new ReturnID();
                        rt.ID = to.ID;
                        rt.IDFieldName = to.IDFieldName;
                        to.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return this.Ok(rt);
                    }
                    // An unsuccessful update leaves its recorded errors for the shared tail to
                    // report.
                    to.Dispose();
                }
            }
            catch (Exception e)
            {
                // Logged like the POST action's exceptions, so the client receives the message as
                // one of the combined errors.
                T.AddError(DB, -1, e.Message, "", "", "TransferOperationsController", "PutTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Common exit for every unsuccessful path; the database is closed and disposed before
            // the 400 is returned.
            Errors = T.CombineErrors(DB, Token);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }

        /// <summary>
        /// Deletes a transfer operation identified by `OA_TransactionsID` from the request body and
        /// returns 200 with a `ReturnID` only when `Delete` succeeds.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteTransferOperation(TransferOperationInputDelete transferOperation)
        {
            DataBase DB;
            string Sqlstr = "", JsonS = "", Token = "";
            short Cmd;
            DateTime LogOffTime = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            DB = new DataBase();

            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                if (LO.Connect(transferOperation.Token, ref DB, ref Token))
                {
                    OA_BusinessObject.TransferOperation to = new OA_BusinessObject.TransferOperation();
                    // No separate load is done here; the record is removed directly by ID through
                    // the business object's `Delete`.
                    bool Ok = to.Delete(transferOperation.OA_TransactionsID, DB, false);
                    if (Ok)
                    {
                        // The returned `ID` and `IDFieldName` are read from the business object
                        // after the delete call.
                        ReturnID rt = new ReturnID();
                        rt.ID = to.ID;
                        rt.IDFieldName = to.IDFieldName;
                        to.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return this.Ok(rt);
                    }
                    // A failed delete falls through, so the errors it recorded reach the caller
                    // through the tail.
                    to.Dispose();
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged against `DB` so that the caller gets a 400 response
                // listing the message instead of an unhandled error.
                T.AddError(DB, -1, e.Message, "", "", "TransferOperationsController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Error tail shared by a failed connect, a failed delete and an exception.
            Errors = T.CombineErrors(DB, Token);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
