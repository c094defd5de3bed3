/*
 * Returns one return-to-supplier transaction, with its header and line items, for a transaction ID
 * posted together with a session token. The single POST action opens a database session through
 * LogOn.Connect and loads an OA_BusinessObject.ReturnToSupplier by ID. It copies the header fields
 * into a ReturnToSupplierListItem, then turns each row of the object's item DataTable into a
 * ReturnToSupplierItem. Errors from logon, from loading, or from any thrown exception are
 * collected on the same DataBase instance and returned as a 400 list built by Tools.CombineErrors.
 * Each exit path closes and disposes the DataBase before it returns.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json.Serialization;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OA_BusinessObject;
using System.Data;
using System.Diagnostics.Metrics;
using Microsoft.OpenApi.Models;


namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Routed at api/GetReturnToSupplierByID, which comes from the class name without the
    /// Controller suffix, and listed under the "Menegerial accounting" API explorer group.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetReturnToSupplierByIDController : ControllerBase
    {
        private readonly ILogger<GetReturnToSupplierByIDController> _logger;

        /// <summary>
        /// ASP.NET Core dependency injection builds the controller for each request and supplies
        /// the typed logger.
        /// </summary>
        public GetReturnToSupplierByIDController(ILogger<GetReturnToSupplierByIDController> logger)
        {
            _logger = logger;
        }

        // POST: api/<GetReturnToSupplierByIDController>
        [HttpPost]
        public async Task<ActionResult<OAWebAPI.Models.ReturnToSupplierListItem>> PostReturnToSupplier(OAWebAPI.Models.Transaction returnToSupplier)
        {
            // Data is the shared session for the whole request: LogOn.Connect fills it, the
            // business object reads through it, and Tools collects errors on it, so the same
            // instance must flow through every step.
            DataBase Data;
            string sResult = "", StringResult = "", UserName = "";
            int i;
            DateTime TempDate = DateTime.MinValue;
            List<OAWebAPI.Models.Error> error = new List<OAWebAPI.Models.Error>();

            // Created before the try so that the catch block can still record the exception on it
            // and close it.
            Data = new DataBase();
            OAWebAPI.Controllers.Tools tools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn _logOn = new OAWebAPI.Controllers.LogOn();
            try
            {

                // Connect takes the request token and, on success, fills Data and UserName through
                // ref. On failure control skips this block and goes to the error tail after it,
                // which reports the errors recorded on Data.
                if (_logOn.Connect(returnToSupplier.Token, ref Data, ref UserName))
                {
                    OAWebAPI.Models.ReturnToSupplierListItem retValue;
                    OAWebAPI.Models.ReturnToSupplierItem returnToSupplierItem;
                    OA_BusinessObject.ReturnToSupplier creditNote = new OA_BusinessObject.ReturnToSupplier();
                    // Loads the transaction whose ID is OA_TransactionsID in the request. A false
                    // result means the lookup failed, so the errors gathered on Data are returned
                    // as a 400 after the business object and the database are released.
                    if (creditNote.Get(returnToSupplier.OA_TransactionsID,Data) == false)
                    {
                        error = tools.CombineErrors(Data, UserName);
                        creditNote.Dispose();
                        Data.CloseDatabase();
                        Data.Dispose();
                        return BadRequest(error);
                    }
                    // Header fields are copied one to one from the loaded object with no computed
                    // values, so a new field needs a line here and a matching property on the
                    // model.
                    retValue = new OAWebAPI.Models.ReturnToSupplierListItem();
                    retValue.OA_TransactionsID = creditNote.ID;
                    retValue.Amount = creditNote.Amount;
                    retValue.CostCentreName = creditNote.CostCentreName;
                    retValue.Currency = creditNote.Currency;
                    retValue.DebitorCreditorVATType = creditNote.DebitorCreditorVATType;
                    retValue.DocumentalConfirm = creditNote.DocumentalConfirm;
                    retValue.DocumentComment = creditNote.DocumentComment;
                    retValue.DocumentDate = creditNote.DocumentDate;
                    retValue.DocumentNumber = creditNote.DocumentNumber;
                    // DueDate is copied only when the business object reports it as not NULL;
                    // otherwise the model keeps the default it was created with.
                    if (creditNote.IsDueDateNULL == false)
                        retValue.DueDate = creditNote.DueDate;
                    retValue.Excise = creditNote.Excise;
                    retValue.ExpenseAccountForFixedAssetWriteOff = creditNote.ExpenseAccountForFixedAssetWriteOff;
                    retValue.ExpenseForWriteOffAccount = creditNote.ExpenseForWriteOffAccount;
                    retValue.IsRateFixed = creditNote.IsRateFixed;
                    retValue.OA_CostCentreID = creditNote.OA_CostCentreID;
                    retValue.OA_CurrenciesID = creditNote.OA_CurrenciesID;
                    retValue.OA_ExpenseAccountForFixedAssetWriteOffID = creditNote.OA_ExpenseAccountForFixedAssetWriteOffID;
                    retValue.OA_ExpenseForWriteOffAccountsID = creditNote.OA_ExpenseForWriteOffAccountsID;
                    retValue.OA_ParentAccountOfSupplierID = creditNote.OA_ParentAccountOfSupplierID;
                    retValue.OA_PayedExciseAccountsID = creditNote.OA_PayedExciseAccountsID;
                    retValue.OA_PayedVATAccountID = creditNote.OA_PayedVATAccountID;
                    retValue.OA_PurchasedItemReturnAccountID = creditNote.OA_PurchasedItemReturnAccountID;
                    retValue.OA_StatusID = creditNote.OA_StatusID;
                    retValue.OA_TransactionTypesID = creditNote.OA_TransactionTypesID;
                    retValue.OwnerVATType = creditNote.OwnerVATType;
                    retValue.PayedExciseAccount = creditNote.PayedExciseAccount;
                    retValue.Rate = creditNote.Rate;
                    retValue.Receiver = creditNote.Receiver;
                    retValue.ReceiverAddress = creditNote.ReceiverAddress;
                    retValue.ReceiverAddressesID = creditNote.ReceiverAddressesID;
                    retValue.ReflectInformationInEntries = creditNote.ReflectInformationInEntries;
                    retValue.RS_TaxDocument_ID = creditNote.RS_TaxDocument_ID;
                    retValue.RS_TaxDocument_Number = creditNote.RS_TaxDocument_Number;
                    retValue.RS_VAT_ID = creditNote.RS_VAT_ID;
                    retValue.RS_VAT_Number = creditNote.RS_VAT_Number;
                    retValue.RS_Waybill_ID = creditNote.RS_Waybill_ID;
                    retValue.RS_Waybill_Number = creditNote.RS_Waybill_Number;
                    retValue.SellerCode = creditNote.SellerCode;
                    retValue.SellerID = creditNote.SellerID;
                    retValue.SellerName = creditNote.SellerName;
                    retValue.Status = creditNote.Status;
                    retValue.SupplierAddress = creditNote.SupplierAddress;
                    retValue.SupplierAddressID = creditNote.SupplierAddressID;
                    retValue.SupplierCode = creditNote.SupplierCode;
                    retValue.SupplierID = creditNote.SupplierID;
                    retValue.SupplierName = creditNote.SupplierName;
                    retValue.VAT = creditNote.VAT;
                    // The item table holds one row per line item. Rows are mapped in table order
                    // and appended, so the output list keeps that order, and an empty table gives
                    // a response with no items.
                    DataTable items = creditNote.GetDataTableItems();
                    if (items.Rows.Count > 0)
                    {
                        for (i = 0; i < items.Rows.Count; i++)
                        {
                            returnToSupplierItem = new OAWebAPI.Models.ReturnToSupplierItem();
                            // These two IDs use a direct cast, so the columns must hold boxed int
                            // values; DBNull or another numeric type throws InvalidCastException,
                            // which lands in the catch and becomes a 400. The remaining columns go
                            // through Tools.NullValue with a fallback text first.
                            returnToSupplierItem.OA_ManagerialEntriesID = (int)items.Rows[i]["OA_ManagerialEntriesID"];
                            returnToSupplierItem.OA_TransactionsID = ((int)items.Rows[i]["OA_TransactionsID"]);
                            // Pattern for the remaining columns: the cell and a fallback string
                            // ("0", "" or "false") go to Tools.NullValue, and Convert parses the
                            // result. When the fallback "0" comes back it becomes 0 for an int
                            // column and 0.0 for a double. Column names with spaces, such as "Item
                            // type", must match the table exactly.
                            returnToSupplierItem.OA_ItemsID = Convert.ToInt32(Tools.NullValue(items.Rows[i]["OA_ItemsID"], "0"));
                            returnToSupplierItem.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(items.Rows[i]["OA_StockUnitsID"], "0"));
                            returnToSupplierItem.Unit = Tools.NullValue(items.Rows[i]["Unit"], "");
                            returnToSupplierItem.Amount = Convert.ToDouble(Tools.NullValue(items.Rows[i]["Amount"], "0"));
                            returnToSupplierItem.Item = Tools.NullValue(items.Rows[i]["Item"], "");
                            returnToSupplierItem.Price = Convert.ToDouble(Tools.NullValue(items.Rows[i]["Price"], "0"));
                            returnToSupplierItem.Excise = Convert.ToDouble(Tools.NullValue(items.Rows[i]["Excise"], "0"));
                            returnToSupplierItem.ExciseRate = Convert.ToDouble(Tools.NullValue(items.Rows[i]["ExciseRate"], "0"));
                            returnToSupplierItem.Quantity = Convert.ToDouble(Tools.NullValue(items.Rows[i]["Quantity"], "0"));
                            returnToSupplierItem.VAT = Convert.ToDouble(Tools.NullValue(items.Rows[i]["VAT"], "0"));
                            returnToSupplierItem.VATRate = Convert.ToDouble(Tools.NullValue(items.Rows[i]["VATRate"], "0"));
                            returnToSupplierItem.Code = Tools.NullValue(items.Rows[i]["Code"], "");
                            returnToSupplierItem.ItemType = Convert.ToInt32(Tools.NullValue(items.Rows[i]["Item type"], "0"));
                            returnToSupplierItem.OA_EntriesID = Convert.ToInt32(Tools.NullValue(items.Rows[i]["OA_EntriesID"], "0"));
                            returnToSupplierItem.SupplierItemCode = Tools.NullValue(items.Rows[i]["Supplier item code"], "");
                            returnToSupplierItem.SupplierItemName = Tools.NullValue(items.Rows[i]["Supplier item name"], "");
                            returnToSupplierItem.SupplierItemUnit = Tools.NullValue(items.Rows[i]["Supplier item unit"], "");
                            returnToSupplierItem.SequenceNumber = Convert.ToInt32(Tools.NullValue(items.Rows[i]["SequenceNumber"], "0"));
                            returnToSupplierItem.OA_AccountsID = Convert.ToInt32(Tools.NullValue(items.Rows[i]["OA_AccountsID"], "0"));
                            returnToSupplierItem.RegisterParentAccount = Tools.NullValue(items.Rows[i]["Register parent account"], "");
                            returnToSupplierItem.ErrorPointer = Convert.ToInt32(Tools.NullValue(items.Rows[i]["ErrorPointer"], "0"));
                            returnToSupplierItem.ItemVATType = Convert.ToInt32(Tools.NullValue(items.Rows[i]["Item VAT type"], "0"));
                            returnToSupplierItem.SupplierItemVATType = Convert.ToInt32(Tools.NullValue(items.Rows[i]["Supplier item VAT type"], "0"));
                            returnToSupplierItem.QuantityInRegisterUnit = Convert.ToDouble(Tools.NullValue(items.Rows[i]["Quantity in register unit"], "0"));
                            // Convert.ToBoolean parses the text "false" without regard to case, so
                            // the fallback yields false.
                            returnToSupplierItem.HasADoubleRegistrationUnit = Convert.ToBoolean(Tools.NullValue(items.Rows[i]["Has a double registration unit"], "false"));
                            returnToSupplierItem.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(Tools.NullValue(items.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
                            returnToSupplierItem.RegisterUnit = Tools.NullValue(items.Rows[i]["Register unit"], "");
                            returnToSupplierItem.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(items.Rows[i]["OA_CostCentreID"], "0"));
                            returnToSupplierItem.CostCentre = Tools.NullValue(items.Rows[i]["Cost centre"], "");
                            returnToSupplierItem.OA_AccountsIDExpenseAccount = Convert.ToInt32(Tools.NullValue(items.Rows[i]["OA_AccountsIDExpenseAccount"], "0"));
                            returnToSupplierItem.ItemWriteOffExpenseAccount = Tools.NullValue(items.Rows[i]["Item write-off expense account"], "");
                            returnToSupplierItem.Comment = Tools.NullValue(items.Rows[i]["Comment"], "");
                            retValue.ReturnToSupplierItems.Add(returnToSupplierItem);
                        }
                    }
                    // Success path: the business object is released before the database session it
                    // was loaded through.
                    creditNote.Dispose();
                    Data.CloseDatabase();
                    Data.Dispose();
                    return retValue;
                }
                // Reached only when Connect returns false.
                error = tools.CombineErrors(Data, UserName);
                Data.CloseDatabase();
                Data.Dispose();
                return BadRequest(error);
            }
            catch (Exception ex)
            {
                // Records the exception message on Data with code -1 and the controller and method
                // names. CombineErrors below then returns it along with any errors logged earlier
                // in the request.
                tools.AddError(Data, -1, ex.Message, "", "", "GetReturnToSupplierByIDController", "PostReturnToSupplier", "JaldaDorWebService", "JaldaDor");
                error = tools.CombineErrors(Data, UserName);
                Data.CloseDatabase();
                Data.Dispose();
                return BadRequest(error);


            }

        }
    }


}
