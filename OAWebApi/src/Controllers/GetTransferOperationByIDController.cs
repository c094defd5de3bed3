/*
 * Answers POST api/GetTransferOperationByID by loading one managerial transfer operation and
 * returning its header and item lines as a TransferOperationListItem. The request reuses the
 * Transaction model, so its OA_TransactionsID is the key passed to TransferOperation.Get. Control
 * runs LogOn.Connect, Get and GetDataTableItems, and on every exit the business object, where one
 * exists, is disposed before the DataBase is closed and disposed. A false Connect, a false Get or
 * any exception gives a 400 with the list from Tools.CombineErrors.
 */
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;

using Microsoft.AspNetCore.Mvc;
using System.Data;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/GetTransferOperationByID. ApiController binds the body to the
    /// Transaction model, and the endpoint is listed under the group named here.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetTransferOperationByIDController : ControllerBase
    {
        private readonly ILogger<GetTransferOperationByIDController> _logger;

        public GetTransferOperationByIDController(ILogger<GetTransferOperationByIDController> logger)
        {
            _logger = logger;
        }

        // POST: api/GetTransferOperationByID
        [HttpPost]
        public async Task<ActionResult<TransferOperationListItem>> PostListProps(OAWebAPI.Models.Transaction transferOperation)
        {
            DataBase db;
            string str = "";
            string CoordinatesString = "";
            string sessionID = "";

            int i;

            DateTime date1 = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // Created before the try so every path, the catch included, has a DataBase to close
            // and dispose.
            db = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // db and sessionID are passed by reference and carry the connection and session
                // that Connect sets up into Get and the error calls.
                if (logOn.Connect(transferOperation.Token, ref db, ref sessionID))
                {
                    TransferOperationItem transferOperationItem;
                    TransferOperationListItem transferOperationListItem;

                    OA_BusinessObject.TransferOperation transferOperationDB = new OA_BusinessObject.TransferOperation();
                    // A false result means no operation was loaded; the error branch then disposes
                    // the business object before closing the database.
                    bool isFetched = transferOperationDB.Get(transferOperation.OA_TransactionsID, db, false); ;

                    if (!isFetched)
                    {
                        Errors = tools.CombineErrors(db, sessionID);

                        transferOperationDB.Dispose();
                        db.CloseDatabase();
                        db.Dispose();

                        return BadRequest(Errors);
                    }

                    transferOperationListItem = new TransferOperationListItem();

                    // Header fields copy the loaded object. OA_TransactionsID takes its ID, and
                    // SalePriceChangingLastReason is cast to int for the response model.
                    transferOperationListItem.OA_TransactionsID = transferOperationDB.ID;
                    transferOperationListItem.Amount = transferOperationDB.Amount;
                    transferOperationListItem.CostCentreFrom = transferOperationDB.CostCentreFrom;
                    transferOperationListItem.CostCentreTo = transferOperationDB.CostCentreTo;
                    transferOperationListItem.DocumentalConfirm = transferOperationDB.DocumentalConfirm;
                    transferOperationListItem.DocumentComment = transferOperationDB.DocumentComment;
                    transferOperationListItem.DocumentDate = transferOperationDB.DocumentDate;
                    transferOperationListItem.DocumentNumber = transferOperationDB.DocumentNumber;
                    transferOperationListItem.OA_CostCentreID = transferOperationDB.OA_CostCentreID;
                    transferOperationListItem.OA_SalePriceTypesID = transferOperationDB.OA_SalePriceTypesID;
                    transferOperationListItem.OA_StatusID = transferOperationDB.OA_StatusID;
                    transferOperationListItem.OA_TransactionTypesID = transferOperationDB.OA_TransactionTypesID;
                    transferOperationListItem.ReflectInformationInEntries = transferOperationDB.ReflectInformationInEntries;
                    transferOperationListItem.RS_TaxDocument_ID = transferOperationDB.RS_TaxDocument_ID;
                    transferOperationListItem.RS_TaxDocument_Number = transferOperationDB.RS_TaxDocument_Number;
                    transferOperationListItem.RS_Waybill_ID = transferOperationDB.RS_Waybill_ID;
                    transferOperationListItem.RS_Waybill_Number = transferOperationDB.RS_Waybill_Number;
                    transferOperationListItem.SalePriceChangingLastReason = (int)transferOperationDB.SalePriceChangingLastReason;
                    transferOperationListItem.SalePriceType = transferOperationDB.SalePriceType;
                    transferOperationListItem.Status = transferOperationDB.Status;
                    transferOperationListItem.ToOA_CostCentreID = transferOperationDB.ToOA_CostCentreID;

                    // Item lines come from a DataTable keyed by column names with spaces, such as
                    // "Quantity in register unit". A missing column makes the indexer throw, and
                    // the catch returns 400.
                    DataTable table = transferOperationDB.GetDataTableItems();

                    if (table.Rows.Count > 0)
                    {
                        for (i = 0; i < table.Rows.Count; i++)
                        {
                            transferOperationItem = new TransferOperationItem();

                            // The two key columns are unboxed directly to int and must hold boxed
                            // Int32 values. Every other column passes through Tools.NullValue with
                            // a fallback of "0", "" or "false" before Convert parses it.
                            transferOperationItem.OA_ManagerialEntriesID = (int)table.Rows[i]["OA_ManagerialEntriesID"];
                            transferOperationItem.OA_TransactionsID = (int)table.Rows[i]["OA_TransactionsID"];
                            transferOperationItem.Code = Tools.NullValue(table.Rows[i]["Code"], "");
                            transferOperationItem.Item = Tools.NullValue(table.Rows[i]["Item"], "");
                            transferOperationItem.OA_ItemsID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_ItemsID"], "0"));
                            // Quantity, Price and Amount are each read as stored; nothing here
                            // derives one from the others.
                            transferOperationItem.Quantity = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Quantity"], "0"));
                            transferOperationItem.Unit = Tools.NullValue(table.Rows[i]["Unit"], "");
                            transferOperationItem.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_StockUnitsID"], "0"));
                            transferOperationItem.Price = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Price"], "0"));
                            transferOperationItem.Amount = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Amount"], "0"));
                            // Each line carries its own source and destination cost centres by
                            // name and ID, separate from the header's CostCentreFrom and
                            // CostCentreTo.
                            transferOperationItem.CostCentreFrom = Tools.NullValue(table.Rows[i]["Cost centre from"], "");
                            transferOperationItem.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_CostCentreID"], "0"));
                            transferOperationItem.CostCentreTo = Tools.NullValue(table.Rows[i]["Cost centre to"], "");
                            transferOperationItem.ToOA_CostCentreID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["ToOA_CostCentreID"], "0"));
                            // QuantityInRegisterUnit is taken as stored next to Quantity; no unit
                            // conversion happens in this method.
                            transferOperationItem.QuantityInRegisterUnit = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Quantity in register unit"], "0"));
                            transferOperationItem.OA_EntriesID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_EntriesID"], "0"));
                            transferOperationItem.RegisterParentAccount = Tools.NullValue(table.Rows[i]["Register parent account"], "");
                            transferOperationItem.OA_AccountsID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_AccountsID"], "0"));
                            transferOperationItem.ParentAccountForDestinationItem = Tools.NullValue(table.Rows[i]["Parent account for destination item"], "");
                            transferOperationItem.OA_AccountsIDTo = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_AccountsIDTo"], "0"));
                            transferOperationItem.RSItemCode = Tools.NullValue(table.Rows[i]["RS item code"], "");
                            transferOperationItem.RSItemName = Tools.NullValue(table.Rows[i]["RS item name"], "");
                            transferOperationItem.RSItemUnit = Tools.NullValue(table.Rows[i]["RS item unit"], "");
                            // ErrorPointer and the VAT type columns are plain integers, and an
                            // empty cell yields 0.
                            transferOperationItem.ErrorPointer = Convert.ToInt32(Tools.NullValue(table.Rows[i]["ErrorPointer"], "0"));
                            transferOperationItem.ItemVATType = Convert.ToInt32(Tools.NullValue(table.Rows[i]["Item VAT type"], "0"));
                            transferOperationItem.RSItemVATType = Convert.ToInt32(Tools.NullValue(table.Rows[i]["RS item VAT type"], "0"));
                            // This flag falls back to lowercase "false"; Convert.ToBoolean ignores
                            // letter case, so it parses the same as "False".
                            transferOperationItem.HasADoubleRegistrationUnit = Convert.ToBoolean(Tools.NullValue(table.Rows[i]["Has a double registration unit"], "false"));
                            transferOperationItem.ItemType = Convert.ToInt32(Tools.NullValue(table.Rows[i]["Item type"], "0"));
                            transferOperationItem.ItemVATType = Convert.ToInt32(Tools.NullValue(table.Rows[i]["Item VAT type"], "0"));
                            transferOperationItem.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
                            transferOperationItem.RegisterUnit = Tools.NullValue(table.Rows[i]["Register unit"], "");
                            transferOperationItem.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
                            // SequenceNumber is copied, but rows are added in DataTable order, not
                            // sorted by it.
                            transferOperationItem.SequenceNumber = Convert.ToInt32(Tools.NullValue(table.Rows[i]["SequenceNumber"], "0"));
                            transferOperationItem.Comment = Tools.NullValue(table.Rows[i]["Comment"], "");

                            transferOperationListItem.TransferOperationItems.Add(transferOperationItem);
                        }
                    }

                    // Business object first, then the connection; the model is then returned as
                    // the 200 body.
                    transferOperationDB.Dispose();
                    db.CloseDatabase();
                    db.Dispose();

                    return transferOperationListItem;
                }
                else
                {
                    // Connect returned false, so no business object exists; errors are combined
                    // and the connection closed.
                    Errors = tools.CombineErrors(db, sessionID);
                    db.CloseDatabase();
                    db.Dispose();

                    return BadRequest(Errors);
                }
            }
            catch (Exception Ex)
            {
                // The exception message is logged through AddError with code -1 and type
                // ErrorType_Error before CombineErrors builds the 400 body.
                tools.AddError(db, -1, Ex.Message, "", "", "GetTransferOperationByIDController", "PostTransferOperation", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);

                Errors = tools.CombineErrors(db, sessionID);
                // The connection is released here even when the exception came from Get or from a
                // row conversion.
                db.CloseDatabase();
                db.Dispose();

                return BadRequest(Errors);
            }
        }
    }
}
