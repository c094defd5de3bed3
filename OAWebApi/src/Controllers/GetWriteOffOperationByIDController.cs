/*
 * Returns a stored write-off document by OA_TransactionsID, with its header fields and all of its
 * item lines, as a WriteOffOperationListItem. LogOn.Connect checks the token and fills DB and
 * UserName, then WriteOffOperation.Get loads the document into cl. Header properties are copied
 * one by one, and each row of cl's item table becomes a WriteOffOperationItem. A rejected token, a
 * failed Get and an exception each end in BadRequest with the errors gathered on DB by
 * CombineErrors. Every return closes and disposes DB first.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Returns one stored write-off document by OA_TransactionsID, together with its item lines.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetWriteOffOperationByIDController : ControllerBase
    {
        private readonly ILogger<GetWriteOffOperationByIDController> _logger;
        public GetWriteOffOperationByIDController(ILogger<GetWriteOffOperationByIDController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The route attribute maps this to POST api/GetWriteOffOperationByID; the body supplies
        /// Token and OA_TransactionsID.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<WriteOffOperationListItem>> PostWriteOffOperation(OAWebAPI.Models.Transaction writeOffOperation)
        {
            // DB is passed by ref to Connect, so Connect may replace this instance; every later
            // close and dispose acts on whatever DB holds after that call.
            DataBase DB;
            string License = "";
            // UserName is empty unless Connect sets it, and it is passed to CombineErrors on each
            // error path.
            string UserName = "";
            string Message = "";
            // Shared loop index over the item table rows.
            int i;
            DateTime date = DateTime.MinValue;
            List<Error> listResult = new List<Error>();
            DB = new DataBase();
            Tools classTools = new Tools();
            LogOn obLogOn = new LogOn();
            try
            {
                // A failed token check goes to the outer BadRequest; cl is only created once the
                // login has succeeded.
                if (obLogOn.Connect(writeOffOperation.Token, ref DB, ref UserName))
                {
                    WriteOffOperationListItem writeOffOperationListItem;
                    WriteOffOperationItem item;
                    // cl exists only inside the successful-login branch, so the catch block cannot
                    // dispose it.
                    OA_BusinessObject.WriteOffOperation cl = new OA_BusinessObject.WriteOffOperation();
                    // The third argument is passed as false; if Get returns false, the errors it
                    // recorded on DB are returned.
                    if (cl.Get(writeOffOperation.OA_TransactionsID, DB, false))
                    {
                        // Fields are copied one by one; a property added to the document shows up
                        // in the response only if it is mapped here.
                        writeOffOperationListItem = new WriteOffOperationListItem();
                        // The document's ID is returned under the name OA_TransactionsID, matching
                        // the request field.
                        writeOffOperationListItem.OA_TransactionsID = cl.ID;
                        writeOffOperationListItem.CostCentre = cl.CostCentre;
                        writeOffOperationListItem.DocumentalConfirm = cl.DocumentalConfirm;
                        writeOffOperationListItem.DocumentComment = cl.DocumentComment;
                        writeOffOperationListItem.DocumentDate = cl.DocumentDate;
                        writeOffOperationListItem.DocumentNumber = cl.DocumentNumber;
                        writeOffOperationListItem.ExpenseAccountForFixedAssetWriteOff = cl.ExpenseAccountForFixedAssetWriteOff;
                        writeOffOperationListItem.ExpenseForWriteOffAccount = cl.ExpenseForWriteOffAccount;
                        writeOffOperationListItem.OA_CostCentreID = cl.OA_CostCentreID;
                        writeOffOperationListItem.OA_ExpenseAccountForFixedAssetWriteOffID = cl.OA_ExpenseAccountForFixedAssetWriteOffID;
                        writeOffOperationListItem.OA_ExpenseForWriteOffAccountsID = cl.OA_ExpenseForWriteOffAccountsID;
                        writeOffOperationListItem.OA_StatusID = cl.OA_StatusID;
                        writeOffOperationListItem.OA_TransactionTypesID = cl.OA_TransactionTypesID;
                        writeOffOperationListItem.ReflectInformationInEntries = cl.ReflectInformationInEntries;
                        writeOffOperationListItem.Status = cl.Status;

                        // A document without item lines returns an empty WriteOffOperationItems
                        // list, not an error.
                        var tableItems = cl.GetDataTableItems();
                        if (tableItems.Rows.Count > 0)
                        {
                            for (i = 0; i < tableItems.Rows.Count; i++)
                            {
                                // A new object per row keeps every list entry distinct; reusing
                                // one instance would fill the list with copies of the last row.
                                item = new WriteOffOperationItem();
                                // These two columns are cast directly, so a DBNull in either one
                                // throws and the whole request is answered with the exception
                                // path.
                                item.OA_ManagerialEntriesID = (int)tableItems.Rows[i]["OA_ManagerialEntriesID"];
                                item.OA_TransactionsID = (int)tableItems.Rows[i]["OA_TransactionsID"];
                                // Text columns get "" as their default, so a missing code shows as
                                // an empty string rather than null.
                                item.Code = Tools.NullValue(tableItems.Rows[i]["Code"], "");
                                item.Item = Tools.NullValue(tableItems.Rows[i]["Item"], "");
                                // Numeric defaults are given as text; when the default is used,
                                // "0" goes through Convert.ToInt32 and becomes 0, while a cell
                                // holding 12 becomes 12.
                                item.OA_ItemsID = Convert.ToInt32(Tools.NullValue(tableItems.Rows[i]["OA_ItemsID"], "0"));
                                item.Quantity = Convert.ToDouble(Tools.NullValue(tableItems.Rows[i]["Quantity"], "0"));
                                item.Unit = Tools.NullValue(tableItems.Rows[i]["Unit"], "");
                                item.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(tableItems.Rows[i]["OA_StockUnitsID"], "0"));
                                // Several column names contain spaces and differ from the property
                                // names; they must match the item table exactly, otherwise reading
                                // the column fails.
                                item.QuantityInRegisterUnit = Convert.ToDouble(Tools.NullValue(tableItems.Rows[i]["Quantity in register unit"], "0"));
                                // Item type is read as an integer code, with 0 when the cell is
                                // empty.
                                item.ItemType = Convert.ToInt32(Tools.NullValue(tableItems.Rows[i]["Item type"], "0"));
                                item.OA_EntriesID = Convert.ToInt32(Tools.NullValue(tableItems.Rows[i]["OA_EntriesID"], "0"));
                                item.OA_AccountsID = Convert.ToInt32(Tools.NullValue(tableItems.Rows[i]["OA_AccountsID"], "0"));
                                item.RegisterParentAccount = Tools.NullValue(tableItems.Rows[i]["Register parent account"], "");
                                // ErrorPointer is read like the other numbers, so an empty cell
                                // becomes 0.
                                item.ErrorPointer = Convert.ToInt32(Tools.NullValue(tableItems.Rows[i]["ErrorPointer"], "0"));
                                // A text default of "false" is used here, so that
                                // Convert.ToBoolean can parse it.
                                item.HasADoubleRegistrationUnit = Convert.ToBoolean(Tools.NullValue(tableItems.Rows[i]["Has a double registration unit"], "false"));
                                item.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(Tools.NullValue(tableItems.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
                                item.RegisterUnit = Tools.NullValue(tableItems.Rows[i]["Register unit"], "");
                                item.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(tableItems.Rows[i]["OA_CostCentreID"], "0"));
                                item.CostCentre = Tools.NullValue(tableItems.Rows[i]["Cost centre"], "");
                                item.OA_AccountsIDExpenseAccount = Convert.ToInt32(Tools.NullValue(tableItems.Rows[i]["OA_AccountsIDExpenseAccount"], "0"));
                                item.ItemWriteOffExpenseAccount = Tools.NullValue(tableItems.Rows[i]["Item write-off expense account"], "");
                                // SequenceNumber is copied as a value only; it does not decide the
                                // order of the list.
                                item.SequenceNumber = Convert.ToInt32(Tools.NullValue(tableItems.Rows[i]["SequenceNumber"], "0"));
                                item.Comment = Tools.NullValue(tableItems.Rows[i]["Comment"], "");
                                // Items are appended in item table order, so the response keeps
                                // the row order that Get produced.
                                writeOffOperationListItem.WriteOffOperationItems.Add(item);
                            }
                        }
                        // cl is disposed before the database is closed, the same order used on
                        // every path that holds cl.
                        cl.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        // Ok sends the object as the response body, with both the header and the
                        // item list.
                        return Ok(writeOffOperationListItem);
                    }
                    // Reached when Get fails, so DB is closed here and the outer error return is
                    // not reached.
                    listResult = (List<Error>)classTools.CombineErrors(DB, UserName);
                    // cl is released here because the shared exits below do not hold a reference
                    // to it.
                    cl.Dispose();
                    DB.CloseDatabase();
                    DB.Dispose();
                    return BadRequest(listResult);
                }
                // Reached only when Connect returns false; no document was loaded, so only DB
                // needs closing.
                listResult = (List<Error>)classTools.CombineErrors(DB, UserName);
                DB.CloseDatabase();
                DB.Dispose();
                return BadRequest(listResult);
            }
            catch (Exception ex)
            {
                // Unlike the other controllers, this one builds and returns the error list inside
                // the catch, because every path in the try block returns.
                classTools.AddError(DB, -1, ex.Message, "", "", "GetWriteOffOperationByIDController", "PostWriteOffOperation", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                // CombineErrors runs after AddError, so the exception message is part of the
                // returned list together with any errors recorded earlier.
                listResult = (List<Error>)classTools.CombineErrors(DB, UserName);
                // DB is still closed and disposed after an exception, because each return in this
                // method is preceded by the same close and dispose.
                DB.CloseDatabase();
                DB.Dispose();
                return BadRequest(listResult);
            }
        }
    }
}
