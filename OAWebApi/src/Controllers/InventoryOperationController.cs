/*
 * Creates, edits and deletes inventory operations through POST, PUT and DELETE. Each action makes
 * its own DataBase, passes it to LogOn.Connect with the request token, and then drives an
 * InventoryOperation: POST starts one with AddNew, PUT loads one with Get, and DELETE calls
 * Delete. POST and PUT copy the non-null header fields, rebuild or patch the items table,
 * optionally regenerate accounting entries and persist with Update. Success returns a ReturnID
 * holding the record's ID and the name of its ID field. Every failure returns 400 with the errors
 * CombineErrors collects from TheData.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Models;
using Microsoft.Extensions.Primitives;
using System.Data;
using Microsoft.AspNetCore.Http.HttpResults;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class InventoryOperationController : ControllerBase
    {
        private readonly ILogger<InventoryOperationController> _logger;

        public InventoryOperationController(ILogger<InventoryOperationController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// POST builds a new inventory operation from the request and saves it. The order is fixed:
        /// header fields, then items, then optional accounting entries, then Update. Entry creation
        /// therefore runs only after the items table is filled.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostInventoryOperation(InventoryOperationInputAdd InventoryOperation)
        {
            DataBase TheData;
            string Token = "";
            int TotalPages = 0;
            DateTime EndPeriod = DateTime.MinValue;
            List<Error> ErrorList = new List<Error>();

            TheData = new DataBase();
            Tools TheTools = new Tools();

            try
            {
                LogOn TheLogOn = new LogOn();
                // A failed logon skips the whole body, and the errors then held in TheData go back
                // as a 400.
                if (TheLogOn.Connect(InventoryOperation.Token, ref TheData, ref Token))
                {
                    InventoryOperation TheInventoryOperation = new InventoryOperation();
                    // AddNew binds the new object to TheData. Each header field below is
                    // overwritten only when the request supplies it, so nulls keep what AddNew
                    // set.
                    TheInventoryOperation.AddNew(TheData);
                    if (InventoryOperation.CostCentre != null) { TheInventoryOperation.CostCentreName = InventoryOperation.CostCentre; }
                    if (InventoryOperation.OA_CostCentreID != null) { TheInventoryOperation.OA_CostCentreID = (int)InventoryOperation.OA_CostCentreID; }
                    if (InventoryOperation.DocumentComment != null) { TheInventoryOperation.DocumentComment = InventoryOperation.DocumentComment; }
                    if (InventoryOperation.DocumentDate != null) { TheInventoryOperation.DocumentDate = (DateTime)InventoryOperation.DocumentDate; }
                    if (InventoryOperation.TransactionDocumentNumber != null) { TheInventoryOperation.TransactionDocumentNumber = InventoryOperation.TransactionDocumentNumber; }
                    if (InventoryOperation.OrderDate != null) { TheInventoryOperation.OrderDate = (DateTime)InventoryOperation.OrderDate; }
                    if (InventoryOperation.OrderNumber != null) { TheInventoryOperation.OrderNumber = InventoryOperation.OrderNumber; }
                    if (InventoryOperation.Status != null) { TheInventoryOperation.Status = InventoryOperation.Status; }
                    if (InventoryOperation.OA_StatusID != null) { TheInventoryOperation.OA_StatusID = (int)InventoryOperation.OA_StatusID; }
                    if (InventoryOperation.SalePriceType != null) { TheInventoryOperation.SalePriceType = InventoryOperation.SalePriceType; }
                    if (InventoryOperation.OA_SalePriceTypesID != null) { TheInventoryOperation.OA_SalePriceTypesID = (int)InventoryOperation.OA_SalePriceTypesID; }
                    DataTable TheDataTableItems = TheInventoryOperation.GetDataTableItems();
                    // The items table is cleared so that a new operation holds only the rows sent
                    // in this request.
                    TheDataTableItems.Clear();

                    if (InventoryOperation.InventoryOperationItems.Count > 0)
                    {
                        // Each request item becomes one appended row, and RowID is that row's
                        // index. For example, with two rows already added, the third row gets
                        // index 2.
                        for (int I = 0; I < InventoryOperation.InventoryOperationItems.Count; I++)
                        {
                            DataRow TheDataRow = TheDataTableItems.NewRow();
                            TheDataTableItems.Rows.Add(TheDataRow);
                            int RowID = TheDataTableItems.Rows.Count - 1;

                            // Some column names contain spaces, such as "Inventory number" and
                            // "Actual stock balance", and must match the table from
                            // GetDataTableItems. Null item fields leave their cell at the NewRow
                            // default.
                            if (InventoryOperation.InventoryOperationItems[I].InventoryNumber != null) { TheDataTableItems.Rows[RowID]["Inventory number"] = InventoryOperation.InventoryOperationItems[I].InventoryNumber; }
                            if (InventoryOperation.InventoryOperationItems[I].OA_ItemsID != null) { TheDataTableItems.Rows[RowID]["OA_ItemsID"] = InventoryOperation.InventoryOperationItems[I].OA_ItemsID; }
                            if (InventoryOperation.InventoryOperationItems[I].ActualStockBalance != null) {TheDataTableItems.Rows[RowID]["Actual stock balance"] = InventoryOperation.InventoryOperationItems[I].ActualStockBalance; }
                            if (InventoryOperation.InventoryOperationItems[I].ActualStockBalanceUnit != null) { TheDataTableItems.Rows[RowID]["Actual stock balance unit"] = InventoryOperation.InventoryOperationItems[I].ActualStockBalanceUnit; }
                            if (InventoryOperation.InventoryOperationItems[I].OA_StockUnitsIDActualStockUnit != null) { TheDataTableItems.Rows[RowID]["OA_StockUnitsIDActualStockUnit"] = InventoryOperation.InventoryOperationItems[I].OA_StockUnitsIDActualStockUnit; }
                            if (InventoryOperation.InventoryOperationItems[I].CostCentre != null) { TheDataTableItems.Rows[RowID]["Cost centre"] = InventoryOperation.InventoryOperationItems[I].CostCentre; }
                            if (InventoryOperation.InventoryOperationItems[I].OA_CostCentreID != null) { TheDataTableItems.Rows[RowID]["OA_CostCentreID"] = InventoryOperation.InventoryOperationItems[I].OA_CostCentreID; }
                            if (InventoryOperation.InventoryOperationItems[I].Comment != null) { TheDataTableItems.Rows[RowID]["Comment"] = InventoryOperation.InventoryOperationItems[I].Comment; }
                        }
                    }

                    // Accounting entries are created only when CreateAccountingEntries is true.
                    // Otherwise the entries table is not touched by this method.
                    if (InventoryOperation.CreateAccountingEntries == true)
                    {
                        DataTable TheDataTableTransactionEntries = TheInventoryOperation.GetDataTableTransactionEntries();
                        // Existing entry rows are cleared before CreateTransactionEntries runs, so
                        // it starts from an empty entries table.
                        TheDataTableTransactionEntries.Clear();
                        bool CreatedTransaction = TheInventoryOperation.CreateTransactionEntries();
                        // A false result returns 400 at once, before Update is reached.
                        if (CreatedTransaction == false)
                        {
                            ErrorList = TheTools.CombineErrors(TheData, Token);
                            TheInventoryOperation.Dispose();
                            TheData.CloseDatabase();
                            TheData.Dispose();
                            return BadRequest(ErrorList);
                        }
                    }

                    // Update's result decides the response: true returns the record's ID, and
                    // false falls through to the 400 path.
                    bool updateSuccess = TheInventoryOperation.Update();
                    if (updateSuccess == true)
                    {
                        ReturnID rID = new ReturnID();
                        // ID and IDFieldName are read into the ReturnID before the object is
                        // disposed on the next line.
                        rID.ID = TheInventoryOperation.ID;
                        rID.IDFieldName = TheInventoryOperation.IDFieldName;
                        TheInventoryOperation.Dispose();
                        TheData.CloseDatabase();
                        TheData.Dispose();
                        return Ok(rID);
                    }
                    TheInventoryOperation.Dispose();
                }
            }
            catch (Exception Ex) { TheTools.AddError(TheData, -1, Ex.Message, "", "", "InventoryOperationsController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error); }
            // Reached on a logon failure, a false Update or an exception. Exceptions are stored
            // with code -1 and the labels InventoryOperationsController and PostTransaction.
            ErrorList = TheTools.CombineErrors(TheData, Token);
            TheData.CloseDatabase();
            TheData.Dispose();
            return BadRequest(ErrorList);
        }

        /// <summary>
        /// PUT loads the operation named by OA_TransactionsID, patches its header and items,
        /// optionally rebuilds its accounting entries and saves it. Here the variable handed to
        /// Connect by ref is transactionProcessJson, and that same value goes to every
        /// CombineErrors call in this method.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult>  PutInventoryOperation(InventoryOperationInputUpdate InventoryOperation)
        {
            DataBase TheData;
            string Token = "";
            string transactionProcessJson = "";
            string transactions3Json = "";
            DateTime EndPeriod = DateTime.MinValue;
            List<Error> ErrorList = new List<Error>();

            TheData = new DataBase();
            Tools TheTools = new Tools();

            try
            {
                LogOn TheLogOn = new LogOn();
                if (TheLogOn.Connect(InventoryOperation.Token, ref TheData, ref transactionProcessJson))
                {
                    InventoryOperation TheInventoryOperation = new InventoryOperation();
                    // Get must succeed before any change is made. A false result returns 400 with
                    // the errors TheData holds.
                    bool GetInventoryOperation = TheInventoryOperation.Get(InventoryOperation.OA_TransactionsID, TheData);
                    if (GetInventoryOperation == false)
                    {
                        ErrorList = TheTools.CombineErrors(TheData, transactionProcessJson);
                        TheInventoryOperation.Dispose();
                        TheData.CloseDatabase();
                        TheData.Dispose();
                        return BadRequest(ErrorList);
                    }
                    // Header fields follow the POST rules: only non-null values overwrite what Get
                    // loaded.
                    if (InventoryOperation.CostCentre != null) { TheInventoryOperation.CostCentreName = InventoryOperation.CostCentre; }
                    if (InventoryOperation.OA_CostCentreID != null) { TheInventoryOperation.OA_CostCentreID = (int)InventoryOperation.OA_CostCentreID; }
                    if (InventoryOperation.DocumentComment != null) { TheInventoryOperation.DocumentComment = InventoryOperation.DocumentComment; }
                    if (InventoryOperation.DocumentDate != null) { TheInventoryOperation.DocumentDate = (DateTime)InventoryOperation.DocumentDate; }
                    if (InventoryOperation.TransactionDocumentNumber != null) { TheInventoryOperation.TransactionDocumentNumber = InventoryOperation.TransactionDocumentNumber; }
                    if (InventoryOperation.OrderDate != null) { TheInventoryOperation.OrderDate = (DateTime)InventoryOperation.OrderDate; }
                    if (InventoryOperation.OrderNumber != null) { TheInventoryOperation.OrderNumber = InventoryOperation.OrderNumber; }
                    if (InventoryOperation.Status != null) { TheInventoryOperation.Status = InventoryOperation.Status; }
                    if (InventoryOperation.OA_StatusID != null) { TheInventoryOperation.OA_StatusID = (int)InventoryOperation.OA_StatusID; }
                    if (InventoryOperation.SalePriceType != null) { TheInventoryOperation.SalePriceType = InventoryOperation.SalePriceType; }
                    if (InventoryOperation.OA_SalePriceTypesID != null) { TheInventoryOperation.OA_SalePriceTypesID = (int)InventoryOperation.OA_SalePriceTypesID; }
                    DataTable TheDataTableItems = TheInventoryOperation.GetDataTableItems();
                    // With ClearItems true, the loaded rows are dropped first, so the request's
                    // items replace the stored list; otherwise the items patch it. After clearing,
                    // no existing rows remain for a nonzero OA_ManagerialEntriesID to match.
                    if (InventoryOperation.ClearItems == true) { TheDataTableItems.Clear(); }

                    if (InventoryOperation.InventoryOperationItems.Count > 0)
                    {
                        int RowID = TheDataTableItems.Rows.Count - 1;
                        for (int I = 0; I < InventoryOperation.InventoryOperationItems.Count; I++)
                        {
                            // Each item's OA_ManagerialEntriesID decides its action, and the value
                            // reaches Tools.GetIntValue through its string form. Zero appends a
                            // new row; any other value edits or deletes the existing row with that
                            // ID. For example, ID 0 becomes a new last row, and ID 57 changes the
                            // row whose OA_ManagerialEntriesID is 57.
                            int OA_ManagerialEntriesID = Tools.GetIntValue(InventoryOperation.InventoryOperationItems[I].OA_ManagerialEntriesID.ToString());
                            if (OA_ManagerialEntriesID == 0)
                            {
                                DataRow TheDataRow = TheDataTableItems.NewRow();
                                TheDataTableItems.Rows.Add(TheDataRow);
                                RowID = TheDataTableItems.Rows.Count - 1;
                            }
                            else
                            {
                                // FindInDataTable searches the OA_ManagerialEntriesID column for
                                // the ID as text, and -1 means no row matched.
                                RowID = Tools.FindInDataTable(TheDataTableItems, "OA_ManagerialEntriesID", OA_ManagerialEntriesID.ToString(), 0);
                                if (RowID == -1)
                                {
                                    // An ID missing from the loaded items aborts the whole request
                                    // with 400. Update is never reached, including for changes
                                    // earlier items made in this loop.
                                    TheTools.AddError(TheData, -1, "OA_ManagerialEntriesID=" + OA_ManagerialEntriesID.ToString() + " not found in Items list!  Order From Byuer (OA_TransactionsID=" + InventoryOperation.OA_TransactionsID.ToString() + ").", "", "", "InventoryOperationController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    ErrorList = TheTools.CombineErrors(TheData, transactionProcessJson);
                                    TheData.Dispose();
                                    TheData.CloseDatabase();
                                    TheData.Dispose();
                                    return BadRequest(ErrorList);
                                }

                                // When DeleteRow is true, the matched row is marked deleted and
                                // the field writes are skipped. A DataRow in the Deleted state
                                // throws on value access, so the continue is required.
                                if (Tools.GetBooleanValue(InventoryOperation.InventoryOperationItems[I].DeleteRow.ToString()) == true)
                                {
                                    TheDataTableItems.Rows[RowID].Delete();
                                    continue;
                                }
                            }

                            // Reached for new rows and for matched rows that are not being
                            // deleted. As in POST, only non-null fields overwrite a cell, so a
                            // partial item changes just the fields it carries.
                            if (InventoryOperation.InventoryOperationItems[I].InventoryNumber != null) { TheDataTableItems.Rows[RowID]["Inventory number"] = InventoryOperation.InventoryOperationItems[I].InventoryNumber; }
                            if (InventoryOperation.InventoryOperationItems[I].OA_ItemsID != null) { TheDataTableItems.Rows[RowID]["OA_ItemsID"] = InventoryOperation.InventoryOperationItems[I].OA_ItemsID; }
                            if (InventoryOperation.InventoryOperationItems[I].ActualStockBalance != null) { TheDataTableItems.Rows[RowID]["Actual stock balance"] = InventoryOperation.InventoryOperationItems[I].ActualStockBalance; }
                            if (InventoryOperation.InventoryOperationItems[I].ActualStockBalanceUnit != null) { TheDataTableItems.Rows[RowID]["Actual stock balance unit"] = InventoryOperation.InventoryOperationItems[I].ActualStockBalanceUnit; }
                            if (InventoryOperation.InventoryOperationItems[I].OA_StockUnitsIDActualStockUnit != null) { TheDataTableItems.Rows[RowID]["OA_StockUnitsIDActualStockUnit"] = InventoryOperation.InventoryOperationItems[I].OA_StockUnitsIDActualStockUnit; }
                            if (InventoryOperation.InventoryOperationItems[I].CostCentre != null) { TheDataTableItems.Rows[RowID]["Cost centre"] = InventoryOperation.InventoryOperationItems[I].CostCentre; }
                            if (InventoryOperation.InventoryOperationItems[I].OA_CostCentreID != null) { TheDataTableItems.Rows[RowID]["OA_CostCentreID"] = InventoryOperation.InventoryOperationItems[I].OA_CostCentreID; }
                            if (InventoryOperation.InventoryOperationItems[I].Comment != null) { TheDataTableItems.Rows[RowID]["Comment"] = InventoryOperation.InventoryOperationItems[I].Comment; }
                        }
                    }
                    // AcceptChanges removes the rows marked deleted and sets the remaining rows to
                    // Unchanged. Entry creation and Update below therefore see only the surviving
                    // rows, and no row in the Deleted state remains.
                    TheDataTableItems.AcceptChanges();
                    // Entry handling matches POST: the entries table is cleared and regenerated,
                    // and a false result returns 400 before Update.
                    if (InventoryOperation.CreateAccountingEntries == true)
                    {
                        DataTable TheDataTableTransactionEntries = TheInventoryOperation.GetDataTableTransactionEntries();
                        TheDataTableTransactionEntries.Clear();
                        bool CreatedTransaction = TheInventoryOperation.CreateTransactionEntries();
                        if (CreatedTransaction == false)
                        {
                            ErrorList = TheTools.CombineErrors(TheData, transactionProcessJson);
                            TheInventoryOperation.Dispose();
                            TheData.CloseDatabase();
                            TheData.Dispose();
                            return BadRequest(ErrorList);
                        }
                    }

                    // A true Update returns the record's ID and ID field name. A false result
                    // falls to the shared 400 path below.
                    bool updateSuccess = TheInventoryOperation.Update();
                    if (updateSuccess == true)
                    {
                        ReturnID rID = new ReturnID();
                        rID.ID = TheInventoryOperation.ID;
                        rID.IDFieldName = TheInventoryOperation.IDFieldName;
                        TheInventoryOperation.Dispose();
                        TheData.CloseDatabase();
                        TheData.Dispose();
                        return Ok(rID);
                    }
                    TheInventoryOperation.Dispose();
                }
            }
            catch (Exception Ex) { TheTools.AddError(TheData, -1, Ex.Message, "", "", "InventoryOperationsController", "PutTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error); }
            // Catches a logon failure, a false Update and exceptions. Exceptions are stored with
            // code -1 and the label PutTransaction.
            ErrorList = TheTools.CombineErrors(TheData, transactionProcessJson);
            TheData.CloseDatabase();
            TheData.Dispose();
            return BadRequest(ErrorList);
        }

        /// <summary>
        /// DELETE removes the operation named by OA_TransactionsID after a successful logon. No
        /// record is loaded first: Delete receives the ID and TheData directly. On success, the
        /// response carries the object's ID and IDFieldName as read after Delete returns.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteInventoryOperation(InventoryOperationInputDelete InventoryOperation)
        {
            DataBase TheData;
            string Token = "";
            string transactionProcessJson = "";
            string transactions3Json = "";
            DateTime EndPeriod = DateTime.MinValue;
            List<Error> ErrorList = new List<Error>();

            TheData = new DataBase();
            Tools TheTools = new Tools();

            try
            {
                LogOn TheLogOn = new LogOn();
                if (TheLogOn.Connect(InventoryOperation.Token, ref TheData, ref transactionProcessJson))
                {
                    InventoryOperation TheInventoryOperation = new InventoryOperation();
                    // A false result or an exception leaves the errors in TheData for the 400
                    // response below.
                    bool DeleteSuccess = TheInventoryOperation.Delete(InventoryOperation.OA_TransactionsID, TheData);
                    if (DeleteSuccess == true)
                    {
                        ReturnID rID = new ReturnID();
                        rID.ID = TheInventoryOperation.ID;
                        rID.IDFieldName = TheInventoryOperation.IDFieldName;
                        TheInventoryOperation.Dispose();
                        TheData.CloseDatabase();
                        TheData.Dispose();
                        return Ok(rID);
                    }
                    TheInventoryOperation.Dispose();
                }
            }
            catch (Exception Ex) { TheTools.AddError(TheData, -1, Ex.Message, "", "", "InventoryOperationsController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error); }
            // Exceptions are recorded with code -1 and the label DeleteTransaction before
            // CombineErrors gathers them.
            ErrorList = TheTools.CombineErrors(TheData, transactionProcessJson);
            TheData.CloseDatabase();
            TheData.Dispose();
            return BadRequest(ErrorList);
        }
    }
}
