/*
 * Creates, updates and deletes cash outlay orders through POST, PUT and DELETE on
 * api/CashOutLayOrder. It works on an OA_BusinessObject.CashOutLayOrder with the same flow as the
 * cash income orders: LogOn.Connect validates the token and supplies the DataBase, AddNew or Get
 * prepares the order, and only non-null request fields are copied onto it. When
 * CreateAccountingEntries is true, entries are rebuilt before Update. It differs from income
 * orders in carrying DateAndPlace, Document, Receiver and ReceiverID. Success returns 200 with a
 * ReturnID, and every failure returns 400 with the errors combined from the database after it is
 * closed and disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI;
using OAWebAPI.Controllers;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route api/CashOutLayOrder is shared by the three actions and distinguished by HTTP
    /// method. Request models are bound from the body.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Menegerial transactions")]
    public class CashOutLayOrderController : ControllerBase
    {
        private readonly ILogger<CashOutLayOrderController> _logger;

        public CashOutLayOrderController(ILogger<CashOutLayOrderController> logger)
        {
            _logger = logger;
        }

        // POST: api/CashOutLayOrder
        [HttpPost]
        public async Task<ActionResult> PostCashOutLayOrder(CashOutLayOrderAdd cashOutLayOrder)
        {
            DataBase DB;
            string asCompanyCode = "";
            string userNickName = "";
            string message = "";
            int liBookingID = 0;
            DateTime ldValueDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // DB, clTools and clLog exist before the try so the shared exit can always combine
            // errors from DB and release it.
            DB = new DataBase();
            Tools clTools = new Tools();
            LogOn clLog = new LogOn();

            try
            {
                // Connect fills DB and userNickName by reference. userNickName is then the value
                // handed to every CombineErrors call in this action. On false, the action jumps to
                // the 400 exit.
                if (clLog.Connect(cashOutLayOrder.Token, ref DB, ref userNickName))
                {
                    bool lbt;
                    OA_BusinessObject.CashOutLayOrder cashOutLayOrderData = new OA_BusinessObject.CashOutLayOrder();
                    // AddNew must run before the copies below. Any field not sent in the request
                    // keeps the value AddNew assigned.
                    cashOutLayOrderData.AddNew(DB);

                    // Each nullable request value is cast to the business object's type only after
                    // its null check, so an absent value is skipped instead of throwing on the
                    // cast.
                    if (cashOutLayOrder.Amount != null)
                        cashOutLayOrderData.Amount = (double)cashOutLayOrder.Amount;

                    if (cashOutLayOrder.Appendix != null)
                        cashOutLayOrderData.Appendix = cashOutLayOrder.Appendix;

                    if (cashOutLayOrder.Base != null)
                        cashOutLayOrderData.Base = cashOutLayOrder.Base;

                    // Account references and their ...ID counterparts are copied one by one and
                    // independently. Nothing here checks that a reference matches its ID.
                    if (cashOutLayOrder.CashAccountInOtherCurrency != null)
                        cashOutLayOrderData.CashAccountInOtherCurrency = cashOutLayOrder.CashAccountInOtherCurrency;

                    if (cashOutLayOrder.CashAccountInOtherCurrencyID != null)
                        cashOutLayOrderData.CashAccountInOtherCurrencyID = (int)cashOutLayOrder.CashAccountInOtherCurrencyID;

                    if (cashOutLayOrder.CashAccountInRegisterCurrency != null)
                        cashOutLayOrderData.CashAccountInRegisterCurrency = cashOutLayOrder.CashAccountInRegisterCurrency;

                    if (cashOutLayOrder.CashAccountInRegisterCurrencyID != null)
                        cashOutLayOrderData.CashAccountInRegisterCurrencyID = (int)cashOutLayOrder.CashAccountInRegisterCurrencyID;

                    if (cashOutLayOrder.CashAccountNameInOtherCurrency != null)
                        cashOutLayOrderData.CashAccountNameInOtherCurrency = cashOutLayOrder.CashAccountNameInOtherCurrency;

                    if (cashOutLayOrder.CashAccountNameInRegisterCurrency != null)
                        cashOutLayOrderData.CashAccountNameInRegisterCurrency = cashOutLayOrder.CashAccountNameInRegisterCurrency;

                    if (cashOutLayOrder.CashflowCategories != null)
                        cashOutLayOrderData.CashflowCategories = cashOutLayOrder.CashflowCategories;

                    if (cashOutLayOrder.CashflowCategoriesName != null)
                        cashOutLayOrderData.CashflowCategoriesName = cashOutLayOrder.CashflowCategoriesName;

                    if (cashOutLayOrder.CashierID != null)
                        cashOutLayOrderData.CashierID = (int)cashOutLayOrder.CashierID;

                    if (cashOutLayOrder.CorrAccount != null)
                        cashOutLayOrderData.CorrAccount = cashOutLayOrder.CorrAccount;

                    if (cashOutLayOrder.CostCentreName != null)
                        cashOutLayOrderData.CostCentreName = cashOutLayOrder.CostCentreName;

                    if (cashOutLayOrder.Currency != null)
                        cashOutLayOrderData.Currency = cashOutLayOrder.Currency;

                    // DateAndPlace and Document exist on outlay orders only. They follow the same
                    // copy-if-present rule as every other field.
                    if (cashOutLayOrder.DateAndPlace != null)
                        cashOutLayOrderData.DateAndPlace = cashOutLayOrder.DateAndPlace;

                    if (cashOutLayOrder.Document != null)
                        cashOutLayOrderData.Document = cashOutLayOrder.Document;

                    if (cashOutLayOrder.DocumentDate != null)
                        cashOutLayOrderData.DocumentDate = (DateTime)cashOutLayOrder.DocumentDate;

                    // The request's DocumentNumber is stored as TransactionDocumentNumber on the
                    // business object.
                    if (cashOutLayOrder.DocumentNumber != null)
                        cashOutLayOrderData.TransactionDocumentNumber = cashOutLayOrder.DocumentNumber;

                    if (cashOutLayOrder.Memorial != null)
                        cashOutLayOrderData.Memorial = (int)cashOutLayOrder.Memorial;

                    if (cashOutLayOrder.OA_AccountsID != null)
                        cashOutLayOrderData.OA_AccountsID = (int)cashOutLayOrder.OA_AccountsID;

                    if (cashOutLayOrder.OA_CashflowCategoriesID != null)
                        cashOutLayOrderData.OA_CashflowCategoriesID = (int)cashOutLayOrder.OA_CashflowCategoriesID;

                    if (cashOutLayOrder.OA_CostCentreID != null)
                        cashOutLayOrderData.OA_CostCentreID = (int)cashOutLayOrder.OA_CostCentreID;

                    if (cashOutLayOrder.OA_CurrenciesID != null)
                        cashOutLayOrderData.OA_CurrenciesID = (int)cashOutLayOrder.OA_CurrenciesID;

                    if (cashOutLayOrder.OA_StatusID != null)
                        cashOutLayOrderData.OA_StatusID = (int)cashOutLayOrder.OA_StatusID;

                    if (cashOutLayOrder.PurposeCode != null)
                        cashOutLayOrderData.PurposeCode = cashOutLayOrder.PurposeCode;

                    // Receiver and ReceiverID name the party paid. They are set separately, so
                    // sending one leaves the other at its AddNew value.
                    if (cashOutLayOrder.Receiver != null)
                        cashOutLayOrderData.Receiver = cashOutLayOrder.Receiver;

                    if (cashOutLayOrder.ReceiverID != null)
                        cashOutLayOrderData.ReceiverID = (int)cashOutLayOrder.ReceiverID;

                    if (cashOutLayOrder.Status != null)
                        cashOutLayOrderData.Status = cashOutLayOrder.Status;

                    // Entry creation needs an explicit true. Null or false skips straight to the
                    // save.
                    if (cashOutLayOrder.CreateAccountingEntries != null)
                    {
                        if (cashOutLayOrder.CreateAccountingEntries == true)
                        {
                            // The entries table is cleared before CreateTransactionEntries, so
                            // creation starts from an empty table.
                            System.Data.DataTable dtTEntries = cashOutLayOrderData.GetDataTableTransactionEntries();
                            dtTEntries.Clear();
                            lbt = cashOutLayOrderData.CreateTransactionEntries();
                            // If creating entries fails, the action returns 400 before Update is
                            // called, and the new order is not saved.
                            if (lbt == false)
                            {
                                Errors = clTools.CombineErrors(DB, userNickName);
                                cashOutLayOrderData.Dispose();
                                DB.CloseDatabase();
                                DB.Dispose();

                                return BadRequest(Errors);
                            }
                        }
                    }

                    // Update saves the order after all copies and any entry creation. lbt is
                    // reused for its result.
                    lbt = cashOutLayOrderData.Update();

                    if (lbt == true)
                    {
                        ReturnID returnID = new ReturnID();
                        returnID.ID = cashOutLayOrderData.ID;
                        returnID.IDFieldName = cashOutLayOrderData.IDFieldName;

                        // The order is disposed first, then DB is closed and disposed, because
                        // this path returns before the shared exit.
                        cashOutLayOrderData.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(returnID);
                    }
                    else
                        cashOutLayOrderData.Dispose();
                }
            }
            catch (System.Exception exp)
            {
                // The exception text is added to DB's errors with code -1 and this action's name,
                // then combined below.
                clTools.AddError(DB, -1, exp.Message, "", "", "CashOutLayOrdersController", "PostCashOutLayOrder", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Common exit for a rejected token, a failed Update or an exception. Errors must be
            // combined before DB is closed.
            Errors = clTools.CombineErrors(DB, userNickName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }

        // PUT: api/CashOutLayOrder
        [HttpPut]
        public async Task<IActionResult> PutCashOutLayOrder(CashOutLayOrderUpdate cashOutLayOrder)
        {
            DataBase DB;
            string asCompanyCode = "";
            string userNickName = "";
            string message = "";
            DateTime ldValueDate = DateTime.MinValue;

            List<Error> Errors = new List<Error>();

            DB = new DataBase();
            Tools clTools = new Tools();
            LogOn clLog = new LogOn();

            try
            {
                if (clLog.Connect(cashOutLayOrder.Token, ref DB, ref userNickName))
                {
                    bool lbt;
                    OA_BusinessObject.CashOutLayOrder cashOutLayOrderData = new OA_BusinessObject.CashOutLayOrder();
                    // Get loads the order named by OA_TransactionsID. On failure, the errors are
                    // returned at once and the request fields are never applied.
                    lbt = cashOutLayOrderData.Get(cashOutLayOrder.OA_TransactionsID, DB, false);

                    if (lbt == false)
                    {
                        Errors = clTools.CombineErrors(DB, userNickName);

                        cashOutLayOrderData.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return BadRequest(Errors);
                    }

                    // Same copy-if-present rule over the loaded values. A PUT carrying only
                    // Receiver changes just the receiver and keeps all other stored fields.
                    if (cashOutLayOrder.Amount != null)
                        cashOutLayOrderData.Amount = (double)cashOutLayOrder.Amount;

                    if (cashOutLayOrder.Appendix != null)
                        cashOutLayOrderData.Appendix = cashOutLayOrder.Appendix;

                    if (cashOutLayOrder.Base != null)
                        cashOutLayOrderData.Base = cashOutLayOrder.Base;

                    if (cashOutLayOrder.CashAccountInOtherCurrency != null)
                        cashOutLayOrderData.CashAccountInOtherCurrency = cashOutLayOrder.CashAccountInOtherCurrency;

                    if (cashOutLayOrder.CashAccountInOtherCurrencyID != null)
                        cashOutLayOrderData.CashAccountInOtherCurrencyID = (int)cashOutLayOrder.CashAccountInOtherCurrencyID;

                    if (cashOutLayOrder.CashAccountInRegisterCurrency != null)
                        cashOutLayOrderData.CashAccountInRegisterCurrency = cashOutLayOrder.CashAccountInRegisterCurrency;

                    if (cashOutLayOrder.CashAccountInRegisterCurrencyID != null)
                        cashOutLayOrderData.CashAccountInRegisterCurrencyID = (int)cashOutLayOrder.CashAccountInRegisterCurrencyID;

                    if (cashOutLayOrder.CashAccountNameInOtherCurrency != null)
                        cashOutLayOrderData.CashAccountNameInOtherCurrency = cashOutLayOrder.CashAccountNameInOtherCurrency;

                    if (cashOutLayOrder.CashAccountNameInRegisterCurrency != null)
                        cashOutLayOrderData.CashAccountNameInRegisterCurrency = cashOutLayOrder.CashAccountNameInRegisterCurrency;

                    if (cashOutLayOrder.CashflowCategories != null)
                        cashOutLayOrderData.CashflowCategories = cashOutLayOrder.CashflowCategories;

                    if (cashOutLayOrder.CashflowCategoriesName != null)
                        cashOutLayOrderData.CashflowCategoriesName = cashOutLayOrder.CashflowCategoriesName;

                    if (cashOutLayOrder.CashierID != null)
                        cashOutLayOrderData.CashierID = (int)cashOutLayOrder.CashierID;

                    if (cashOutLayOrder.CorrAccount != null)
                        cashOutLayOrderData.CorrAccount = cashOutLayOrder.CorrAccount;

                    if (cashOutLayOrder.CostCentreName != null)
                        cashOutLayOrderData.CostCentreName = cashOutLayOrder.CostCentreName;

                    if (cashOutLayOrder.Currency != null)
                        cashOutLayOrderData.Currency = cashOutLayOrder.Currency;

                    // DateAndPlace and Document are overwritten only when sent, like the rest.
                    if (cashOutLayOrder.DateAndPlace != null)
                        cashOutLayOrderData.DateAndPlace = cashOutLayOrder.DateAndPlace;

                    if (cashOutLayOrder.Document != null)
                        cashOutLayOrderData.Document = cashOutLayOrder.Document;

                    if (cashOutLayOrder.DocumentDate != null)
                        cashOutLayOrderData.DocumentDate = (DateTime)cashOutLayOrder.DocumentDate;

                    if (cashOutLayOrder.DocumentNumber != null)
                        cashOutLayOrderData.TransactionDocumentNumber = cashOutLayOrder.DocumentNumber;

                    if (cashOutLayOrder.Memorial != null)
                        cashOutLayOrderData.Memorial = (int)cashOutLayOrder.Memorial;

                    if (cashOutLayOrder.OA_AccountsID != null)
                        cashOutLayOrderData.OA_AccountsID = (int)cashOutLayOrder.OA_AccountsID;

                    if (cashOutLayOrder.OA_CashflowCategoriesID != null)
                        cashOutLayOrderData.OA_CashflowCategoriesID = (int)cashOutLayOrder.OA_CashflowCategoriesID;

                    if (cashOutLayOrder.OA_CostCentreID != null)
                        cashOutLayOrderData.OA_CostCentreID = (int)cashOutLayOrder.OA_CostCentreID;

                    if (cashOutLayOrder.OA_CurrenciesID != null)
                        cashOutLayOrderData.OA_CurrenciesID = (int)cashOutLayOrder.OA_CurrenciesID;

                    if (cashOutLayOrder.OA_StatusID != null)
                        cashOutLayOrderData.OA_StatusID = (int)cashOutLayOrder.OA_StatusID;

                    if (cashOutLayOrder.PurposeCode != null)
                        cashOutLayOrderData.PurposeCode = cashOutLayOrder.PurposeCode;

                    if (cashOutLayOrder.Receiver != null)
                        cashOutLayOrderData.Receiver = cashOutLayOrder.Receiver;

                    if (cashOutLayOrder.ReceiverID != null)
                        cashOutLayOrderData.ReceiverID = (int)cashOutLayOrder.ReceiverID;

                    if (cashOutLayOrder.Status != null)
                        cashOutLayOrderData.Status = cashOutLayOrder.Status;

                    // For an existing order, entries are rebuilt only on an explicit true.
                    if (cashOutLayOrder.CreateAccountingEntries != null)
                    {
                        if (cashOutLayOrder.CreateAccountingEntries == true)
                        {
                            System.Data.DataTable dtTEntries = cashOutLayOrderData.GetDataTableTransactionEntries();
                            // Clear drops any rows in the returned entries table, including ones
                            // present after Get, before new entries are created.
                            dtTEntries.Clear();
                            lbt = cashOutLayOrderData.CreateTransactionEntries();
                            // A failed rebuild returns 400 without calling Update, so the stored
                            // order stays as it was loaded.
                            if (lbt == false)
                            {
                                Errors = clTools.CombineErrors(DB, userNickName);
                                cashOutLayOrderData.Dispose();
                                DB.CloseDatabase();
                                DB.Dispose();

                                return BadRequest(Errors);
                            }
                        }
                    }

                    // Update writes back the modified order. Its result decides between the 200
                    // return and the dispose below.
                    lbt = cashOutLayOrderData.Update();

                    if (lbt == true)
                    {
                        ReturnID returnID = new ReturnID();
                        returnID.ID = cashOutLayOrderData.ID;
                        returnID.IDFieldName = cashOutLayOrderData.IDFieldName;

                        cashOutLayOrderData.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(returnID);
                    }

                    // This line is reached only when Update returns false, since the success
                    // branch has already returned. Control then continues to the shared 400 exit.
                    cashOutLayOrderData.Dispose();
                }
            }
            catch (System.Exception exp)
            {
                // The exception is recorded with this action's name and reported through the
                // shared exit.
                clTools.AddError(DB, -1, exp.Message, "", "", "CashOutLayOrdersController", "PutCashOutLayOrder", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            Errors = clTools.CombineErrors(DB, userNickName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }

        // DELETE: api/CashOutLayOrder
        [HttpDelete]
        public async Task<IActionResult> DeleteCashOutLayOrder(CashOutLayOrderDelete cashOutLayOrder)
        {
            DataBase DB;
            string asCompanyCode = "";
            string userNickName = "";
            string message = "";
            DateTime ldValueDate = DateTime.MinValue;

            List<Error> Errors = new List<Error>();

            DB = new DataBase();
            Tools clTools = new Tools();
            LogOn clLog = new LogOn();

            try
            {
                if (clLog.Connect(cashOutLayOrder.Token, ref DB, ref userNickName))
                {
                    OA_BusinessObject.CashOutLayOrder cashOutLayOrderData = new OA_BusinessObject.CashOutLayOrder();
                    // Delete takes OA_TransactionsID straight from the request, with no prior Get.
                    // rb alone selects the 200 or 400 response.
                    bool rb = cashOutLayOrderData.Delete(cashOutLayOrder.OA_TransactionsID, DB, false);

                    if (rb == true)
                    {
                        ReturnID returnID = new ReturnID();
                        // The returned ID and IDFieldName are whatever the order object holds
                        // after Delete has run.
                        returnID.ID = cashOutLayOrderData.ID;
                        returnID.IDFieldName = cashOutLayOrderData.IDFieldName;

                        cashOutLayOrderData.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(returnID);
                    }
                    else
                        cashOutLayOrderData.Dispose();
                }
            }
            catch (System.Exception exp)
            {
                // Failures inside Connect or Delete that throw are recorded here with code -1 and
                // reach the caller as a 400 through the lines below.
                clTools.AddError(DB, -1, exp.Message, "", "", "CashOutLayOrdersController", "DeleteCashOutLayOrder", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            Errors = clTools.CombineErrors(DB, userNickName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }
    }
}
