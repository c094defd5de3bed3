/*
 * Handles a POST that loads one accept operation by its transaction ID and returns it as an
 * AcceptOperationListItem, together with its item lines and its invoice-expense sharing lines. The
 * request token first goes to LogOn.Connect, which fills db and Token by ref; that db is then used
 * for the load, for error collection and for cleanup. Header fields of the loaded business object
 * are copied one by one, and its two DataTables are walked row by row into the model's lists. A
 * refused token, a failed load or an exception each return the errors combined from db as 400, and
 * each return path closes and disposes db.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using OA_BusinessObject;
using System.Data.SqlClient;
using System.Data;
using OAWebAPI.Controllers;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Routed as api/GetAcceptOperationByID, because the [controller] token drops the Controller
    /// suffix; the ApiExplorer group name puts it in that documentation group.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetAcceptOperationByIDController : ControllerBase
    {
        private readonly ILogger<GetAcceptOperationByIDController> _logger;

        // Constructor with dependency injection
        public GetAcceptOperationByIDController(ILogger<GetAcceptOperationByIDController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The transaction arrives as the JSON body, and only its Token and OA_TransactionsID are
        /// read here. The result is 200 with the filled list item, or 400 with a list of Error
        /// objects.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<AcceptOperationListItem>> PostAcceptOperationListItem(OAWebAPI.Models.Transaction acceptOperation)
        {
            DataBase db;
            string Server = "";
            string DB = "";
            string Token = "";
            string Error;
            string sWSName = "";
            int Sln;
            DateTime dtSln = DateTime.MinValue;
            // Starts empty and is replaced by the result of CombineErrors on every failure path.
            List<Error> errors = new List<Error>();
            db = new DataBase();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // Connect takes db and Token by ref, so whatever it leaves in them is what the
                // rest of the method uses, including the catch block. On false no business object
                // exists yet, so the else branch only gathers errors and releases db.
                if (logOn.Connect(acceptOperation.Token, ref db, ref Token))
                {
                    var AcceptOperation = new OA_BusinessObject.AcceptOperation();

                    // Loads the record with the requested ID through the connected db. A false
                    // result takes the 400 path, where CombineErrors builds the error list from db
                    // and Token.
                    bool blnGet = AcceptOperation.Get(acceptOperation.OA_TransactionsID, db,false);

                    if (!blnGet)
                    {
                        errors = tools.CombineErrors(db, Token);
                        // The release order is the same on this exit and the others: the business
                        // object first, then CloseDatabase, then Dispose of db.
                        AcceptOperation.Dispose();

                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(errors);
                    }

                    // Header fields are copied straight across. Only DueDate, which is guarded by
                    // its NULL flag, and SalePriceChangingLastReason, which gets an explicit int
                    // cast, are handled differently.
                    var acceptOperationListItem = new AcceptOperationListItem();

                    acceptOperationListItem.OA_TransactionsID = AcceptOperation.ID;
                    acceptOperationListItem.Amount = AcceptOperation.Amount;
                    acceptOperationListItem.CostCentreName = AcceptOperation.CostCentreName;
                    acceptOperationListItem.Currency = AcceptOperation.Currency;
                    acceptOperationListItem.DebitorCreditorVATType = AcceptOperation.DebitorCreditorVATType;
                    acceptOperationListItem.DocumentalConfirm = AcceptOperation.DocumentalConfirm;
                    acceptOperationListItem.DocumentComment = AcceptOperation.DocumentComment;
                    acceptOperationListItem.DocumentDate = AcceptOperation.DocumentDate;
                    acceptOperationListItem.DocumentNumber = AcceptOperation.DocumentNumber;
                    // DueDate is assigned only when the business object reports it is not NULL, so
                    // a NULL due date leaves whatever default AcceptOperationListItem gives the
                    // property.
                    if (!AcceptOperation.IsDueDateNULL)
                    {
                        acceptOperationListItem.DueDate = AcceptOperation.DueDate;
                    }
                    acceptOperationListItem.Excise = AcceptOperation.Excise;
                    acceptOperationListItem.IncomesAccountForFreeAccept = AcceptOperation.IncomesAccountForFreeAccept;
                    acceptOperationListItem.IsRateFixed = AcceptOperation.IsRateFixed;
                    acceptOperationListItem.OA_CostCentreID = AcceptOperation.OA_CostCentreID;
                    acceptOperationListItem.OA_CurrenciesID = AcceptOperation.OA_CurrenciesID;
                    acceptOperationListItem.OA_IncomesAccountForFreeAcceptID = AcceptOperation.OA_IncomesAccountForFreeAcceptID;
                    acceptOperationListItem.OA_ParentAccountForSellerID = AcceptOperation.OA_ParentAccountForSellerID;
                    acceptOperationListItem.OA_PayedExciseAccountID = AcceptOperation.OA_PayedExciseAccountID;
                    acceptOperationListItem.OA_PayedVATAccountID = AcceptOperation.OA_PayedVATAccountID;
                    acceptOperationListItem.OA_StatusID = AcceptOperation.OA_StatusID;
                    acceptOperationListItem.OA_TransactionTypesID = AcceptOperation.OA_TransactionTypesID;
                    acceptOperationListItem.OwnerVATType = AcceptOperation.OwnerVATType;
                    acceptOperationListItem.Rate = AcceptOperation.Rate;
                    acceptOperationListItem.Receiver = AcceptOperation.Receiver;
                    acceptOperationListItem.ReceiverAddress = AcceptOperation.ReceiverAddress;
                    acceptOperationListItem.ReceiverAddressesID = AcceptOperation.ReceiverAddressesID;
                    acceptOperationListItem.RedistributableInvoiceExpense = AcceptOperation.RedistributableInvoiceExpense;
                    acceptOperationListItem.ReflectInformationInEntries = AcceptOperation.ReflectInformationInEntries;
                    acceptOperationListItem.RS_TaxDocument_ID = AcceptOperation.RS_TaxDocument_ID;
                    acceptOperationListItem.RS_TaxDocument_Number = AcceptOperation.RS_TaxDocument_Number;
                    acceptOperationListItem.RS_VAT_ID = AcceptOperation.RS_VAT_ID;
                    acceptOperationListItem.RS_VAT_Number = AcceptOperation.RS_VAT_Number;
                    acceptOperationListItem.RS_Waybill_ID = AcceptOperation.RS_Waybill_ID;
                    acceptOperationListItem.RS_Waybill_Number = AcceptOperation.RS_Waybill_Number;
                    acceptOperationListItem.SalePriceChangingLastReason = (int)AcceptOperation.SalePriceChangingLastReason;
                    acceptOperationListItem.SellerCode = AcceptOperation.SellerCode;
                    acceptOperationListItem.SellerID = AcceptOperation.SellerID;
                    acceptOperationListItem.SellerName = AcceptOperation.SellerName;
                    acceptOperationListItem.Status = AcceptOperation.Status;
                    acceptOperationListItem.SupplierAddress = AcceptOperation.SupplierAddress;
                    acceptOperationListItem.SupplierAddressID = AcceptOperation.SupplierAddressID;
                    acceptOperationListItem.SupplierCode = AcceptOperation.SupplierCode;
                    acceptOperationListItem.SupplierID = AcceptOperation.SupplierID;
                    acceptOperationListItem.SupplierName = AcceptOperation.SupplierName;
                    acceptOperationListItem.VAT = AcceptOperation.VAT;

                    // Item lines come from the business object's item DataTable. Column names,
                    // including those with spaces, must match that table exactly, because
                    // DataRow's string indexer throws ArgumentException for an unknown column.
                    DataTable dtItems = AcceptOperation.GetDataTableItems();

                    // With no item rows, both this loop and the sharing-line lookup nested inside
                    // this block are skipped, so the response then carries no lines of either
                    // kind.
                    if (dtItems.Rows.Count>0)
                    {
                        for (int i = 0; i < dtItems.Rows.Count; i++)
                        {
                            var acceptOperationItem = new AcceptOperationItem();

                            // These two ID columns are unboxed with a direct (int) cast, so each
                            // must hold a non-null Int32. A DBNull or another numeric type such as
                            // long throws InvalidCastException, which the catch turns into a 400.
                            acceptOperationItem.OA_ManagerialEntriesID = (int)dtItems.Rows[i]["OA_ManagerialEntriesID"];
                            acceptOperationItem.OA_TransactionsID =(int)dtItems.Rows[i]["OA_TransactionsID"];
                            // Every other column goes through Tools.NullValue with a fallback
                            // string and is then converted. Each fallback ("0", "" or "False") is
                            // text the following Convert call can parse: Convert.ToInt32("0")
                            // gives 0 and Convert.ToBoolean("False") gives false.
                            acceptOperationItem.OA_ItemsID =Convert.ToInt32( Tools.NullValue(dtItems.Rows[i]["OA_ItemsID"],"0"));
                            acceptOperationItem.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(dtItems.Rows[i]["OA_StockUnitsID"], "0"));
                            acceptOperationItem.Unit = Tools.NullValue(dtItems.Rows[i]["Unit"], "");
                            acceptOperationItem.Amount = Convert.ToDouble(Tools.NullValue(dtItems.Rows[i]["Amount"], "0"));
                            acceptOperationItem.Item = Tools.NullValue(dtItems.Rows[i]["Item"], "");
                            acceptOperationItem.Price = Convert.ToDouble(Tools.NullValue(dtItems.Rows[i]["Price"], "0"));
                            acceptOperationItem.Excise = Convert.ToDouble(Tools.NullValue(dtItems.Rows[i]["Excise"], "0"));
                            acceptOperationItem.ExciseRate = Convert.ToDouble(Tools.NullValue(dtItems.Rows[i]["ExciseRate"], "0"));
                            acceptOperationItem.Quantity = Convert.ToDouble(Tools.NullValue(dtItems.Rows[i]["Quantity"], "0"));
                            acceptOperationItem.VAT = Convert.ToDouble(Tools.NullValue(dtItems.Rows[i]["VAT"], "0"));
                            acceptOperationItem.VATRate = Convert.ToDouble(Tools.NullValue(dtItems.Rows[i]["VATRate"], "0"));
                            acceptOperationItem.Code = Tools.NullValue(dtItems.Rows[i]["Code"], "");
                            acceptOperationItem.OA_EntriesID =Convert.ToInt32(Tools.NullValue(dtItems.Rows[i]["OA_EntriesID"], "0"));
                            acceptOperationItem.SupplierItemCode = Tools.NullValue(dtItems.Rows[i]["Supplier item code"], "");
                            acceptOperationItem.SupplierItemName = Tools.NullValue(dtItems.Rows[i]["Supplier item name"], "");
                            acceptOperationItem.SupplierItemUnit= Tools.NullValue(dtItems.Rows[i]["Supplier item unit"], "");
                            // Convert.ToBoolean on a string accepts only "True" or "False" in any
                            // letter case. Any other text, such as "1", throws FormatException and
                            // ends in the catch.
                            acceptOperationItem.IsInvoiceExpense=Convert.ToBoolean(Tools.NullValue(dtItems.Rows[i]["Is invoice expense"], "False"));
                            acceptOperationItem.SequenceNumber=Convert.ToInt32( Tools.NullValue(dtItems.Rows[i]["SequenceNumber"], "0"));
                            acceptOperationItem.OA_AccountsID = Convert.ToInt32(Tools.NullValue(dtItems.Rows[i]["OA_AccountsID"], "0"));
                            acceptOperationItem.RegisterParentAccount = Tools.NullValue(dtItems.Rows[i]["Register parent account"], "");
                            acceptOperationItem.ItemType = Convert.ToInt32(Tools.NullValue(dtItems.Rows[i]["Item type"], "0"));
                            acceptOperationItem.ItemVATType = Convert.ToInt32(Tools.NullValue(dtItems.Rows[i]["Item VAT type"], "0"));
                            acceptOperationItem.SupplierItemVATType = Convert.ToInt32(Tools.NullValue(dtItems.Rows[i]["Supplier item VAT type"], "0"));
                            acceptOperationItem.FreeAccept = Convert.ToBoolean(Tools.NullValue(dtItems.Rows[i]["Free accept"], "False"));
                            acceptOperationItem.QuantityInRegisterUnit =Convert.ToDouble(Tools.NullValue(dtItems.Rows[i]["Quantity in register unit"], "0"));
                            acceptOperationItem.HasADoubleRegistrationUnit = Convert.ToBoolean(Tools.NullValue(dtItems.Rows[i]["Has a double registration unit"], "False"));
                            acceptOperationItem.OA_StockUnitsIDRegisterUnit =Convert.ToInt32(Tools.NullValue(dtItems.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
                            acceptOperationItem.RegisterUnit = Tools.NullValue(dtItems.Rows[i]["Register unit"], "");
                            acceptOperationItem.OA_CostCentreID =Convert.ToInt32(Tools.NullValue(dtItems.Rows[i]["OA_CostCentreID"], "0"));
                            acceptOperationItem.CostCentre = Tools.NullValue(dtItems.Rows[i]["Cost centre"], "");
                            acceptOperationItem.Comment = Tools.NullValue(dtItems.Rows[i]["Comment"], "");

                            // Rows are appended in DataTable order, so the response keeps the item
                            // table's row order.
                            acceptOperationListItem.AcceptOperationItems.Add(acceptOperationItem);
                        }

                        // Sharing lines are read from a second DataTable of the same business
                        // object and mapped the same way: the two ID columns by direct (int) cast,
                        // the rest through NullValue and Convert, with the same exception
                        // behaviour.
                        DataTable dtAcceptOperationInvoiceExpensesSharingItems = AcceptOperation.GetDataTableInvoiceExpensesSharingItems();

                        if (dtAcceptOperationInvoiceExpensesSharingItems.Rows.Count > 0)
                        {
                            for (int i = 0; i < dtAcceptOperationInvoiceExpensesSharingItems.Rows.Count; i++)
                            {
                                var acceptOperationInvoiceExpensesSharingItem = new AcceptOperationInvoiceExpensesSharingItem();
                                acceptOperationInvoiceExpensesSharingItem.OA_InvoiceExpensesItemsID = (int)dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["OA_InvoiceExpensesItemsID"];
                                acceptOperationInvoiceExpensesSharingItem.OA_TransactionsID =(int)dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["OA_TransactionsID"];
                                acceptOperationInvoiceExpensesSharingItem.Related_OA_TransactionsID = Convert.ToInt32(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Related_OA_TransactionsID"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.OA_EntriesID = Convert.ToInt32(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["OA_EntriesID"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.OA_AccountsID = Convert.ToInt32(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["OA_AccountsID"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["OA_StockUnitsID"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.OA_ItemsID = Convert.ToInt32(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["OA_ItemsID"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.Code = Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Code"], "");
                                acceptOperationInvoiceExpensesSharingItem.Item = Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Item"], "");
                                acceptOperationInvoiceExpensesSharingItem.ItemType = Convert.ToInt32(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Item type"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.Unit = Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Unit"], "");
                                acceptOperationInvoiceExpensesSharingItem.ExpenseAmount = Convert.ToDouble(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Expense amount"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.OA_ParentAccountsID = Convert.ToInt32(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["OA_ParentAccountsID"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.InvoiceNumber = Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Invoice number"], "");
                                // A missing invoice date falls back to DateTime.MinValue written
                                // out with ToString() and parsed back by Convert.ToDateTime. Both
                                // steps use the current culture, so the fallback reads back as
                                // DateTime.MinValue.
                                acceptOperationInvoiceExpensesSharingItem.InvoiceDate = Convert.ToDateTime(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Invoice date"], DateTime.MinValue.ToString()));
                                acceptOperationInvoiceExpensesSharingItem.InvoiceQuantity = Convert.ToDouble(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Invoice quantity"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.InvoiceAmount = Convert.ToDouble(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Invoice amount"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.OA_InvoiceCurrenciesID = Convert.ToInt32(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["OA_InvoiceCurrenciesID"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.InvoiceCurrency = Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Invoice currency"], "");
                                acceptOperationInvoiceExpensesSharingItem.InvoiceEquivalent = Convert.ToDouble(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Invoice equivalent"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.InvoiceEquivalent2 = Convert.ToDouble(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Invoice equivalent2"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.InvoceStock = Convert.ToDouble(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Invoice stock"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.OA_InvoiceStockUnitsID = Convert.ToInt32(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["OA_InvoiceStockUnitsID"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.InvoiceUnit = Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Invoice unit"], "");
                                acceptOperationInvoiceExpensesSharingItem.ManagerialEntrySequenceNumber = Convert.ToInt32(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["ManagerialEntrySequenceNumber"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["OA_CostCentreID"], "0"));
                                acceptOperationInvoiceExpensesSharingItem.CostCentre = Tools.NullValue(dtAcceptOperationInvoiceExpensesSharingItems.Rows[i]["Cost centre"], "");

                                // Appended in table order, like the item lines above.
                                acceptOperationListItem.AcceptOperationInvoiceExpensesSharingItems.Add(acceptOperationInvoiceExpensesSharingItem);
                            }
                        }
                    }

                    // Success path: the business object is released, then db is closed and
                    // disposed, and only then is the model returned.
                    AcceptOperation.Dispose();

                    db.CloseDatabase();

                    db.Dispose();
                    // Implicitly wrapped in ActionResult, so the client receives 200 with the
                    // model as the body.
                    return acceptOperationListItem;

                }
                else
                {
                    // Reached when Connect returns false; nothing but db was created, so only db
                    // is released.
                    errors = tools.CombineErrors(db, Token);

                    db.CloseDatabase();

                    db.Dispose();
                    return BadRequest(errors);
                }             
            }
            catch (Exception ex)
            {
                // Exceptions from Connect, Get, the unboxing casts or any Convert call land here.
                // The message is recorded on db with code -1 and the given source labels, and then
                // CombineErrors builds the response list from db and Token.
                tools.AddError(db, -1, ex.Message, "", "", "GetAcceptOperationByIDController", "PostAcceptOperation", "JaldaDorWebService", "JaldaDor"); ;
                errors = tools.CombineErrors(db, Token);

                db.CloseDatabase();

                db.Dispose();
                return BadRequest(errors);

            }
        }

    }
}
