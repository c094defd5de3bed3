/*
 * Exposes POST, PUT and DELETE endpoints that create, edit and remove a write-off operation
 * through the OA_BusinessObject.WriteOffOperation business object. Each action opens a DataBase
 * through LogOn.Connect with the request token and then works on the business object. On success
 * it closes the database and returns a ReturnID holding the record's ID and the name of its ID
 * field. Errors are not thrown to the caller: they are recorded on the DataBase instance, gathered
 * by Tools.CombineErrors and returned as a BadRequest list. POST and PUT copy only non-null
 * request fields onto the object, fill its item DataTable, optionally rebuild accounting entries,
 * then call Update.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using RevenueServiceReference;
using System.Data;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using OA_BusinessObject;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/WriteOffOperation; the three actions share it and differ only by
    /// HTTP verb, each reading its token and data from the request body model.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class WriteOffOperationController : ControllerBase
    {
        private readonly ILogger<WriteOffOperationController> _logger;

        public WriteOffOperationController(ILogger<WriteOffOperationController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a write-off operation. Request fields that are null stay at whatever AddNew set,
        /// and every entry in WriteOffOperationItems becomes a new item row. Any failure, from
        /// Connect, CreateTransactionEntries, Update or an exception, ends in BadRequest with the
        /// combined errors.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostWriteOffOperation(WriteOffOperationInputAdd writeOffOperation)
        {
            DataBase wDataBase;
            string wCulture = "";
            string wEmail = "";
            string wFullName = "";
            int rExecResult = 0;
            DateTime rNow = DateTime.MinValue;
            List<Error> wErrors = new List<Error>();

            // wDataBase is created before the try so that the catch and the shared exit at the
            // bottom can still record errors on it and close it, even when Connect fails or an
            // exception is thrown early.
            wDataBase = new DataBase();
            Tools wTools = new Tools();
            LogOn wlogOn = new LogOn();
            
            try
            {

                // Connect checks the token and fills wDataBase and wFullName by reference. If it
                // returns false the whole body is skipped and control reaches the shared
                // BadRequest exit with whatever errors wDataBase holds at that point.
                if (wlogOn.Connect(writeOffOperation.Token, ref wDataBase, ref wFullName))
                {
                    bool wResult;

                    OA_BusinessObject.WriteOffOperation wOO = new OA_BusinessObject.WriteOffOperation();

                    // AddNew readies wOO as a new record on this database; it must run before any
                    // field is assigned so the assignments land on the new record.
                    wResult = wOO.AddNew(wDataBase);

                    // Each header field is copied only when the request supplies it, so an omitted
                    // field keeps the value AddNew gave it. The casts from nullable to int and
                    // DateTime run only after the null check, so they cannot throw.
                    if (writeOffOperation.CostCentre != null)
                    {
                        wOO.CostCentre = writeOffOperation.CostCentre;
                    }

                    if (writeOffOperation.OA_CostCentreID != null)
                    {
                        wOO.OA_CostCentreID = (int)writeOffOperation.OA_CostCentreID;
                    }

                    if (writeOffOperation.DocumentComment != null)
                    {
                        wOO.DocumentComment = writeOffOperation.DocumentComment;
                    }

                    if (writeOffOperation.DocumentDate != null)
                    {
                        wOO.DocumentDate = (DateTime)writeOffOperation.DocumentDate;
                    }

                    if (writeOffOperation.DocumentNumber != null)
                    {
                        // The request's DocumentNumber is stored in the object's
                        // TransactionDocumentNumber property; the names differ between the request
                        // model and the business object.
                        wOO.TransactionDocumentNumber = writeOffOperation.DocumentNumber;
                    }

                    if (writeOffOperation.ExpenseAccountForFixedAssetWriteOff != null)
                    {
                        wOO.ExpenseAccountForFixedAssetWriteOff = writeOffOperation.ExpenseAccountForFixedAssetWriteOff;
                    }

                    if (writeOffOperation.ExpenseForWriteOffAccount != null)
                    {
                        wOO.ExpenseForWriteOffAccount = writeOffOperation.ExpenseForWriteOffAccount;
                    }

                    if (writeOffOperation.OA_ExpenseAccountForFixedAssetWriteOffID != null)
                    {
                        wOO.OA_ExpenseAccountForFixedAssetWriteOffID = (int)writeOffOperation.OA_ExpenseAccountForFixedAssetWriteOffID;
                    }

                    if (writeOffOperation.OA_ExpenseForWriteOffAccountsID != null)
                    {
                        wOO.OA_ExpenseForWriteOffAccountsID = (int)writeOffOperation.OA_ExpenseForWriteOffAccountsID;
                    }

                    if (writeOffOperation.Status != null)
                    {
                        wOO.Status = writeOffOperation.Status;
                    }

                    if (writeOffOperation.OA_StatusID != null)
                    {
                        wOO.OA_StatusID = (int)writeOffOperation.OA_StatusID;
                    }

                    // Items are written directly into the DataTable returned by wOO; no separate
                    // call hands the rows back to the object before Update.
                    DataTable wTableItems = wOO.GetDataTableItems();

                    // Emptied so that the new operation holds only the rows sent in this request,
                    // whatever the table held after AddNew.
                    wTableItems.Clear();


                    // WriteOffOperationItems must not be null: reading Count on null throws, and
                    // the catch then reports it as a BadRequest. An empty list simply adds no item
                    // rows.
                    if (writeOffOperation.WriteOffOperationItems.Count > 0)
                    {
                        int wRowIndex;
                        for (int wRowInInput = 0; wRowInInput < writeOffOperation.WriteOffOperationItems.Count; wRowInInput++)
                        {
                            // NewRow only builds a detached row with the table's schema; adding it
                            // makes it the last row, so Count - 1 is its index.
                            DataRow wRowItems = wTableItems.NewRow();
                            wTableItems.Rows.Add(wRowItems);
                            wRowIndex = wTableItems.Rows.Count - 1;



                            // Column names, including those with spaces such as "Quantity in
                            // register unit", must match the item table exactly, since an unknown
                            // name makes the DataRow indexer throw. An item field left null leaves
                            // that column at its default.
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].Code != null)
                            {
                                wTableItems.Rows[wRowIndex]["Code"] = writeOffOperation.WriteOffOperationItems[wRowInInput].Code;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].OA_ItemsID != null)
                            {
                                wTableItems.Rows[wRowIndex]["OA_ItemsID"] = writeOffOperation.WriteOffOperationItems[wRowInInput].OA_ItemsID;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].Quantity != null)
                            {
                                wTableItems.Rows[wRowIndex]["Quantity"] = writeOffOperation.WriteOffOperationItems[wRowInInput].Quantity;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].Unit != null)
                            {
                                wTableItems.Rows[wRowIndex]["Unit"] = writeOffOperation.WriteOffOperationItems[wRowInInput].Unit;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].OA_StockUnitsID != null)
                            {
                                wTableItems.Rows[wRowIndex]["OA_StockUnitsID"] = writeOffOperation.WriteOffOperationItems[wRowInInput].OA_StockUnitsID;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].QuantityInRegisterUnit != null)
                            {
                                wTableItems.Rows[wRowIndex]["Quantity in register unit"] = writeOffOperation.WriteOffOperationItems[wRowInInput].QuantityInRegisterUnit;
                            }
                            
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].RegisterParentAccount != null)
                            {
                                wTableItems.Rows[wRowIndex]["Register parent account"] = writeOffOperation.WriteOffOperationItems[wRowInInput].RegisterParentAccount;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].OA_CostCentreID != null)
                            {
                                wTableItems.Rows[wRowIndex]["OA_CostCentreID"] = writeOffOperation.WriteOffOperationItems[wRowInInput].OA_CostCentreID;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].CostCentre != null)
                            {
                                wTableItems.Rows[wRowIndex]["Cost centre"] = writeOffOperation.WriteOffOperationItems[wRowInInput].CostCentre;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].OA_AccountsIDExpenseAccount != null)
                            {
                                wTableItems.Rows[wRowIndex]["OA_AccountsIDExpenseAccount"] = writeOffOperation.WriteOffOperationItems[wRowInInput].OA_AccountsIDExpenseAccount;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].ItemWriteOffExpenseAccount != null)
                            {
                                wTableItems.Rows[wRowIndex]["Item write-off expense account"] = writeOffOperation.WriteOffOperationItems[wRowInInput].ItemWriteOffExpenseAccount;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].Comment != null)
                            {
                                wTableItems.Rows[wRowIndex]["Comment"] = writeOffOperation.WriteOffOperationItems[wRowInInput].Comment;
                            }

                        }
                       
                    }

                    if (writeOffOperation.CreateAccountingEntries == null)
                    {
                        // Defult - need to create accounting entries
                        writeOffOperation.CreateAccountingEntries = true;
                    }

                    // When CreateAccountingEntries is false, the entries table is left as wOO
                    // holds it and control goes straight to Update.
                    if (writeOffOperation.CreateAccountingEntries == true)
                    {
                        // Create accounting entries
                        DataTable wTableT_EY = wOO.GetDataTableTransactionEntries();
                        // The entries table is emptied before CreateTransactionEntries runs, so
                        // any entries wOO already holds are dropped first.
                        wTableT_EY.Clear();

                        // CreateTransactionEntries runs only after the header fields and items are
                        // set. On false its errors are on wDataBase; they are combined and
                        // returned at once, and Update is never called.
                        wResult = wOO.CreateTransactionEntries();
                        if (wResult == false)
                        {
                            wErrors = wTools.CombineErrors(wDataBase, wFullName);
                            wOO.Dispose();
                            wDataBase.CloseDatabase();
                            wDataBase.Dispose();
                            return BadRequest(wErrors);
                        }
                    }

                    // On true the response carries the new record's ID and its ID field name. On
                    // false wOO is disposed and control falls through to the shared BadRequest
                    // exit below.
                    wResult = wOO.Update();

                    if (wResult == true)
                    {
                        ReturnID rResultID = new ReturnID();
                        rResultID.ID = wOO.ID;
                        rResultID.IDFieldName = wOO.IDFieldName;

                        wOO.Dispose();
                        wDataBase.CloseDatabase();
                        wDataBase.Dispose();

                        return Ok(rResultID);

                    }
                    else
                    {
                        wOO.Dispose();
                    }

                }

            }
            catch (Exception ex)
            {
                // The exception message is added to wDataBase's errors under the names given here,
                // so it reaches the client through CombineErrors below together with any errors
                // recorded earlier.
                wTools.AddError(wDataBase, -1, ex.Message, "", "", "WriteOffOperationsController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Shared exit for a failed Connect, a failed Update or a caught exception: combine the
            // recorded errors, close and dispose the database, and answer BadRequest.
            wErrors = wTools.CombineErrors(wDataBase, wFullName);

            wDataBase.CloseDatabase();
            wDataBase.Dispose();
            return BadRequest(wErrors);
        }

        /// <summary>
        /// Edits an existing write-off operation. Header fields follow the same null-means-keep
        /// rule as POST, but here the kept value is the one loaded from storage. Items are merged
        /// by OA_ManagerialEntriesID: an id of 0 appends a row, a known id updates that row in
        /// place or, with DeleteRow set, deletes it. ClearItems empties the table before the merge.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutWriteOffOperation(WriteOffOperationInputUpdate writeOffOperation)
        {
            DataBase wDataBase;
            string wCulture = "";
            string wEmail = "";
            string wFullName = "";
            DateTime rNow = DateTime.MinValue;
            List<Error> wErrors = new List<Error>();

            wDataBase = new DataBase();
            Tools wTools = new Tools();
            LogOn wlogOn = new LogOn();

            try
            {

                // As in POST, a false Connect skips to the shared BadRequest exit.
                if (wlogOn.Connect(writeOffOperation.Token, ref wDataBase, ref wFullName))
                {
                    

                    bool wResult;

                    OA_BusinessObject.WriteOffOperation wOO = new OA_BusinessObject.WriteOffOperation();


                    // Loads the operation by OA_TransactionsID. If loading fails, the errors are
                    // returned at once and nothing on the record is changed.
                    wResult = wOO.Get((int)writeOffOperation.OA_TransactionsID, wDataBase);

                    if (wResult == false)
                    {
                        wErrors = wTools.CombineErrors(wDataBase, wFullName);
                        wOO.Dispose();
                        wDataBase.CloseDatabase();
                        wDataBase.Dispose();
                        return BadRequest(wErrors);
                    }

                    // Unlike POST, an omitted field keeps the value loaded by Get, so a client
                    // needs to send only the fields that change.
                    if (writeOffOperation.CostCentre != null)
                    {
                        wOO.CostCentre = writeOffOperation.CostCentre;
                    }

                    if (writeOffOperation.OA_CostCentreID != null)
                    {
                        wOO.OA_CostCentreID = (int)writeOffOperation.OA_CostCentreID;
                    }

                    if (writeOffOperation.DocumentComment != null)
                    {
                        wOO.DocumentComment = writeOffOperation.DocumentComment;
                    }

                    if (writeOffOperation.DocumentDate != null)
                    {
                        wOO.DocumentDate = (DateTime)writeOffOperation.DocumentDate;
                    }

                    if (writeOffOperation.DocumentNumber != null)
                    {
                        wOO.TransactionDocumentNumber = writeOffOperation.DocumentNumber;
                    }

                    if (writeOffOperation.ExpenseAccountForFixedAssetWriteOff != null)
                    {
                        wOO.ExpenseAccountForFixedAssetWriteOff = writeOffOperation.ExpenseAccountForFixedAssetWriteOff;
                    }

                    if (writeOffOperation.ExpenseForWriteOffAccount != null)
                    {
                        wOO.ExpenseForWriteOffAccount = writeOffOperation.ExpenseForWriteOffAccount;
                    }

                    if (writeOffOperation.OA_ExpenseAccountForFixedAssetWriteOffID != null)
                    {
                        wOO.OA_ExpenseAccountForFixedAssetWriteOffID = (int)writeOffOperation.OA_ExpenseAccountForFixedAssetWriteOffID;
                    }

                    if (writeOffOperation.OA_ExpenseForWriteOffAccountsID != null)
                    {
                        wOO.OA_ExpenseForWriteOffAccountsID = (int)writeOffOperation.OA_ExpenseForWriteOffAccountsID;
                    }

                    if (writeOffOperation.Status != null)
                    {
                        wOO.Status = writeOffOperation.Status;
                    }

                    if (writeOffOperation.OA_StatusID != null)
                    {
                        wOO.OA_StatusID = (int)writeOffOperation.OA_StatusID;
                    }

                    DataTable wTableItems = wOO.GetDataTableItems();

                    // With ClearItems true the table is empty, so every item in the request must
                    // carry id 0; a nonzero id would not be found and the request ends in
                    // BadRequest.
                    if (writeOffOperation.ClearItems == true)
                    {
                        wTableItems.Clear();
                    }

                    int wRowIndex;

                    // A null WriteOffOperationItems throws on Count and is reported through the
                    // catch; an empty list leaves the items as loaded, or empty when ClearItems
                    // was set.
                    if (writeOffOperation.WriteOffOperationItems.Count > 0)
                    {

                        for (int wRowInInput = 0; wRowInInput < writeOffOperation.WriteOffOperationItems.Count; wRowInInput++)
                        {
                            // The id is turned into an int through its string form, and an id that
                            // converts to 0 marks a new row. Example: items {id 0, Quantity 5},
                            // {id 17, DeleteRow true}, {id 23, Comment "x"} append one row with
                            // Quantity 5, mark the row with id 17 deleted and change only the
                            // Comment of the row with id 23.
                            int wManagerialEntriesIDLocal = Tools.GetIntValue(writeOffOperation.WriteOffOperationItems[wRowInInput].OA_ManagerialEntriesID.ToString());
                            if (wManagerialEntriesIDLocal == 0)
                            {
                                // Add new record.
                                DataRow wRowItems = wTableItems.NewRow();
                                wTableItems.Rows.Add(wRowItems);
                                wRowIndex = wTableItems.Rows.Count - 1;
                            }
                            else
                            {
                                // Modify / delete existing record.
                                wRowIndex = Tools.FindInDataTable(wTableItems, "OA_ManagerialEntriesID", wManagerialEntriesIDLocal.ToString());
                                // -1 means no row in the table has that OA_ManagerialEntriesID.
                                // The error is recorded and BadRequest is returned before Update
                                // runs, so no earlier change from this request is saved.
                                if (wRowIndex == -1)
                                {
                                    wTools.AddError(wDataBase, -1, "OA_ManagerialEntriesID=" + wManagerialEntriesIDLocal.ToString() + " not found in Items list!  Order From Byuer (OA_TransactionsID=" + writeOffOperation.OA_TransactionsID.ToString() + ").", "", "", "writeOffOperationController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    wErrors = wTools.CombineErrors(wDataBase, wFullName);

                                    wDataBase.Dispose();
                                    wDataBase.CloseDatabase();
                                    wDataBase.Dispose();

                                    return BadRequest(wErrors);
                                }

                                // DeleteRow is read only for an existing row, so a DeleteRow flag
                                // on a new row (id 0) is ignored. The row is marked Deleted and
                                // continue skips copying fields onto it.
                                if (Tools.GetBooleanValue(writeOffOperation.WriteOffOperationItems[wRowInInput].DeleteRow.ToString()) == true)
                                {
                                    wTableItems.Rows[wRowIndex].Delete();
                                    continue;
                                }
                            }
                            




                            // Same null-means-keep rule as the header: for an existing row only
                            // the columns supplied in the request change.
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].Code != null)
                            {
                                wTableItems.Rows[wRowIndex]["Code"] = writeOffOperation.WriteOffOperationItems[wRowInInput].Code;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].OA_ItemsID != null)
                            {
                                wTableItems.Rows[wRowIndex]["OA_ItemsID"] = writeOffOperation.WriteOffOperationItems[wRowInInput].OA_ItemsID;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].Quantity != null)
                            {
                                wTableItems.Rows[wRowIndex]["Quantity"] = writeOffOperation.WriteOffOperationItems[wRowInInput].Quantity;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].Unit != null)
                            {
                                wTableItems.Rows[wRowIndex]["Unit"] = writeOffOperation.WriteOffOperationItems[wRowInInput].Unit;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].OA_StockUnitsID != null)
                            {
                                wTableItems.Rows[wRowIndex]["OA_StockUnitsID"] = writeOffOperation.WriteOffOperationItems[wRowInInput].OA_StockUnitsID;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].QuantityInRegisterUnit != null)
                            {
                                wTableItems.Rows[wRowIndex]["Quantity in register unit"] = writeOffOperation.WriteOffOperationItems[wRowInInput].QuantityInRegisterUnit;
                            }

                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].RegisterParentAccount != null)
                            {
                                wTableItems.Rows[wRowIndex]["Register parent account"] = writeOffOperation.WriteOffOperationItems[wRowInInput].RegisterParentAccount;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].OA_CostCentreID != null)
                            {
                                wTableItems.Rows[wRowIndex]["OA_CostCentreID"] = writeOffOperation.WriteOffOperationItems[wRowInInput].OA_CostCentreID;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].CostCentre != null)
                            {
                                wTableItems.Rows[wRowIndex]["Cost centre"] = writeOffOperation.WriteOffOperationItems[wRowInInput].CostCentre;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].OA_AccountsIDExpenseAccount != null)
                            {
                                wTableItems.Rows[wRowIndex]["OA_AccountsIDExpenseAccount"] = writeOffOperation.WriteOffOperationItems[wRowInInput].OA_AccountsIDExpenseAccount;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].ItemWriteOffExpenseAccount != null)
                            {
                                wTableItems.Rows[wRowIndex]["Item write-off expense account"] = writeOffOperation.WriteOffOperationItems[wRowInInput].ItemWriteOffExpenseAccount;
                            }
                            if (writeOffOperation.WriteOffOperationItems[wRowInInput].Comment != null)
                            {
                                wTableItems.Rows[wRowIndex]["Comment"] = writeOffOperation.WriteOffOperationItems[wRowInInput].Comment;
                            }

                        }

                    }

                    // AcceptChanges removes rows marked Deleted from the table and sets every
                    // remaining row to Unchanged, so after this point the row states no longer
                    // tell added, changed or deleted rows apart.
                    wTableItems.AcceptChanges();

                    if (writeOffOperation.CreateAccountingEntries == null)
                    {
                        // Defult - create accounting entries
                        writeOffOperation.CreateAccountingEntries = true;
                    }

                    if (writeOffOperation.CreateAccountingEntries == true)
                    {
                        // Create accounting entries
                        DataTable wTableT_EY = wOO.GetDataTableTransactionEntries();
                        wTableT_EY.Clear();

                        // As in POST, the entries table was emptied just before this call; if
                        // CreateTransactionEntries fails, the errors are returned and Update is
                        // never called.
                        wResult = wOO.CreateTransactionEntries();
                        if (wResult == false)
                        {
                            wErrors = wTools.CombineErrors(wDataBase, wFullName);
                            wOO.Dispose();
                            wDataBase.CloseDatabase();
                            wDataBase.Dispose();
                            return BadRequest(wErrors);
                        }
                    }


                    // On true the response has the same ReturnID shape as POST; on false wOO is
                    // disposed and control falls through to the shared exit.
                    wResult = wOO.Update();

                    if (wResult == true)
                    {
                        ReturnID rResultID = new ReturnID();
                        rResultID.ID = wOO.ID;
                        rResultID.IDFieldName = wOO.IDFieldName;

                        wOO.Dispose();
                        wDataBase.CloseDatabase();
                        wDataBase.Dispose();

                        return Ok(rResultID);

                    }
                    else
                    {
                        wOO.Dispose();
                    }

                }

            }
            catch (Exception ex)
            {
                // Recorded under the name PutTransaction and returned through the shared exit
                // below along with any earlier errors.
                wTools.AddError(wDataBase, -1, ex.Message, "", "", "WriteOffOperationsController", "PutTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            wErrors = wTools.CombineErrors(wDataBase, wFullName);

            wDataBase.CloseDatabase();
            wDataBase.Dispose();
            return BadRequest(wErrors);
        }

        /// <summary>
        /// Removes the operation whose OA_TransactionsID is given. On success the ReturnID reports
        /// wOO.ID and IDFieldName as Delete leaves them; on failure the errors gathered on
        /// wDataBase are returned.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteWriteOffOperation(WriteOffOperationInputDelete writeOffOperation)
        {
            DataBase wDataBase;
            string wCulture = "";
            string wEmail = "";
            string wFullName = "";
            DateTime rNow = DateTime.MinValue;
            List<Error> wErrors = new List<Error>();

            wDataBase = new DataBase();
            Tools wTools = new Tools();
            LogOn wlogOn = new LogOn();

            try
            {

                if (wlogOn.Connect(writeOffOperation.Token, ref wDataBase, ref wFullName))
                {
                    

                    bool wResult;

                    OA_BusinessObject.WriteOffOperation wOO = new OA_BusinessObject.WriteOffOperation();

                    // A cast or a call that throws here is caught below and reported like any
                    // other error.
                    wResult = wOO.Delete((int)writeOffOperation.OA_TransactionsID, wDataBase);

                    if (wResult == true)
                    {
                        ReturnID rResultID = new ReturnID();

                        rResultID.ID = wOO.ID;
                        rResultID.IDFieldName = wOO.IDFieldName;

                        wOO.Dispose();
                        wDataBase.CloseDatabase();
                        wDataBase.Dispose();

                        return Ok(rResultID);
                    }
                    else
                    {
                        wOO.Dispose();
                    }


                }

            }
            catch (Exception ex)
            {
                wTools.AddError(wDataBase, -1, ex.Message, "", "", "WriteOffOperationsController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Shared exit for a failed Connect, a failed Delete or a caught exception.
            wErrors = wTools.CombineErrors(wDataBase, wFullName);

            wDataBase.CloseDatabase();
            wDataBase.Dispose();
            return BadRequest(wErrors);

        }

    }
}
