/*
 * Creates, updates and deletes cash income orders through POST, PUT and DELETE on
 * api/CashIncomeOrder. Each action checks the request token with LogOn.Connect, which fills in the
 * DataBase and a string later given to Tools.CombineErrors, then works on an
 * OA_BusinessObject.CashIncomeOrder. POST starts from AddNew and PUT from Get by
 * OA_TransactionsID. Both copy only the non-null request fields onto the order, rebuild accounting
 * entries when CreateAccountingEntries is true, and save with Update. Success returns 200 with a
 * ReturnID. Any failure, an exception included, ends in a 400 with the combined errors after the
 * database is closed and disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// All three verbs share the route api/CashIncomeOrder and are selected by HTTP method. Each
    /// takes its own request model, bound from the body.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Menegerial transactions")]
    public class CashIncomeOrderController : ControllerBase
    {
        private readonly ILogger<CashIncomeOrderController> _logger;
       
        public CashIncomeOrderController(ILogger<CashIncomeOrderController> logger)
        {
            _logger = logger;            
        }


        #region POST

        // POST: api/CashIncomeOrder
        [HttpPost]
        public async Task<ActionResult> PostCashIncomeOrder(CashIncomeOrderAdd cashIncomeOrder)
        {
            DataBase s;
            string message = "";
            string scode = "";
            string token = "";
            int status = 0;
            DateTime expiration = DateTime.MinValue;
            List<OAWebAPI.Models.Error> OAErrors = new List<OAWebAPI.Models.Error>();

            // s is built before the try so the shared exit after the catch can always combine
            // errors from it and release it, whichever step failed.
            s = new DataBase();

            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn l = new OAWebAPI.Controllers.LogOn();

            try
            {
                // The local named token is not the request token. Connect writes a string into it
                // by reference, and every later CombineErrors call receives that string. The token
                // actually checked is cashIncomeOrder.Token.
                if (l.Connect(cashIncomeOrder.Token, ref s, ref token))
                {
                    bool result;

                    OA_BusinessObject.CashIncomeOrder cashIncome = new OA_BusinessObject.CashIncomeOrder();

                    // AddNew starts a new order on s. Every assignment below fills that new
                    // record, and a field left null in the request keeps the value AddNew gave it.
                    cashIncome.AddNew(s);

                    // Nullable request values are unwrapped with .Value only after their null
                    // check, so a missing Amount never throws here and simply stays unset.
                    if (cashIncomeOrder.Amount != null)
                    {
                        cashIncome.Amount = cashIncomeOrder.Amount.Value;
                    }
                    if (cashIncomeOrder.Appendix != null)
                    {
                        cashIncome.Appendix = cashIncomeOrder.Appendix;
                    }
                    if (cashIncomeOrder.Base != null)
                    {
                        cashIncome.Base = cashIncomeOrder.Base;
                    }
                    // Each cash account appears both as a reference field and as a separate ...ID.
                    // The two are copied independently, and this code does not check that they
                    // agree.
                    if (cashIncomeOrder.CashAccountInOtherCurrency != null)
                    {
                        cashIncome.CashAccountInOtherCurrency = cashIncomeOrder.CashAccountInOtherCurrency;
                    }
                    if (cashIncomeOrder.CashAccountInOtherCurrencyID != null)
                    {
                        cashIncome.CashAccountInOtherCurrencyID = cashIncomeOrder.CashAccountInOtherCurrencyID.Value;
                    }
                    if (cashIncomeOrder.CashAccountInRegisterCurrency != null)
                    {
                        cashIncome.CashAccountInRegisterCurrency = cashIncomeOrder.CashAccountInRegisterCurrency;
                    }
                    if (cashIncomeOrder.CashAccountInRegisterCurrencyID != null)
                    {
                        cashIncome.CashAccountInRegisterCurrencyID = cashIncomeOrder.CashAccountInRegisterCurrencyID.Value;
                    }
                    if (cashIncomeOrder.CashAccountNameInOtherCurrency != null)
                    {
                        cashIncome.CashAccountNameInOtherCurrency = cashIncomeOrder.CashAccountNameInOtherCurrency;
                    }
                    if (cashIncomeOrder.CashAccountNameInRegisterCurrency != null)
                    {
                        cashIncome.CashAccountNameInRegisterCurrency = cashIncomeOrder.CashAccountNameInRegisterCurrency;
                    }
                    // Cash flow categories follow the same split: a category field, its display
                    // name and OA_CashflowCategoriesID are each copied only when supplied.
                    if (cashIncomeOrder.CashflowCategories != null)
                    {
                        cashIncome.CashflowCategories = cashIncomeOrder.CashflowCategories;
                    }
                    if (cashIncomeOrder.CashflowCategoriesName != null)
                    {
                        cashIncome.CashflowCategoriesName = cashIncomeOrder.CashflowCategoriesName;
                    }
                    if (cashIncomeOrder.CashierID != null)
                    {
                        cashIncome.CashierID = cashIncomeOrder.CashierID.Value;
                    }
                    if (cashIncomeOrder.CorrAccount != null)
                    {
                        cashIncome.CorrAccount = cashIncomeOrder.CorrAccount;
                    }
                    // CostCentreName and OA_CostCentreID are likewise copied separately, as are
                    // Currency and OA_CurrenciesID further down.
                    if (cashIncomeOrder.CostCentreName != null)
                    {
                        cashIncome.CostCentreName = cashIncomeOrder.CostCentreName;
                    }
                    if (cashIncomeOrder.Currency != null)
                    {
                        cashIncome.Currency = cashIncomeOrder.Currency;
                    }
                    if (cashIncomeOrder.DocumentDate != null)
                    {
                        cashIncome.DocumentDate = cashIncomeOrder.DocumentDate.Value;
                    }
                    // DocumentNumber in the request lands in TransactionDocumentNumber. It is the
                    // one field here whose name differs between the request model and the business
                    // object.
                    if (cashIncomeOrder.DocumentNumber != null)
                    {
                        cashIncome.TransactionDocumentNumber = cashIncomeOrder.DocumentNumber;
                    }
                    if (cashIncomeOrder.Memorial != null)
                    {
                        cashIncome.Memorial = cashIncomeOrder.Memorial.Value;
                    }
                    if (cashIncomeOrder.OA_AccountsID != null)
                    {
                        cashIncome.OA_AccountsID = cashIncomeOrder.OA_AccountsID.Value;
                    }
                    if (cashIncomeOrder.OA_CashflowCategoriesID != null)
                    {
                        cashIncome.OA_CashflowCategoriesID = cashIncomeOrder.OA_CashflowCategoriesID.Value;
                    }
                    if (cashIncomeOrder.OA_CostCentreID != null)
                    {
                        cashIncome.OA_CostCentreID = cashIncomeOrder.OA_CostCentreID.Value;
                    }
                    if (cashIncomeOrder.OA_CurrenciesID != null)
                    {
                        cashIncome.OA_CurrenciesID = cashIncomeOrder.OA_CurrenciesID.Value;
                    }
                    // The status ID and the Status text are both settable, and either one can be
                    // sent without the other.
                    if (cashIncomeOrder.OA_StatusID != null)
                    {
                        cashIncome.OA_StatusID = cashIncomeOrder.OA_StatusID.Value;
                    }
                    // Payer and PayerID are copied independently, the same way as the account
                    // pairs.
                    if (cashIncomeOrder.Payer != null)
                    {
                        cashIncome.Payer = cashIncomeOrder.Payer;
                    }
                    if (cashIncomeOrder.PayerID != null)
                    {
                        cashIncome.PayerID = cashIncomeOrder.PayerID.Value;
                    }
                    if (cashIncomeOrder.PurposeCode != null)
                    {
                        cashIncome.PurposeCode = cashIncomeOrder.PurposeCode;
                    }
                    if (cashIncomeOrder.Status != null)
                    {
                        cashIncome.Status = cashIncomeOrder.Status;
                    }

                    // Only an explicit true builds accounting entries. Null and false both skip
                    // the block and go straight to Update.
                    if (cashIncomeOrder.CreateAccountingEntries != null)
                    {
                        if (cashIncomeOrder.CreateAccountingEntries == true)
                        {
                            // The entries table returned by the order is emptied before
                            // CreateTransactionEntries runs, so entry creation always starts from
                            // an empty table.
                            DataTable dt = cashIncome.GetDataTableTransactionEntries();
                            dt.Clear();

                            // Entries are built before Update. When this fails, the action returns
                            // 400 without calling Update, so the order itself is not saved.
                            result = cashIncome.CreateTransactionEntries();

                            if (!result)
                            {
                                OAErrors = t.CombineErrors(s, token);

                                cashIncome.Dispose();

                                s.CloseDatabase();
                                s.Dispose();

                                return BadRequest(OAErrors);
                            }
                        }
                    }

                    // Update runs after all field copies and any entry creation, so the save sees
                    // the final state of the order.
                    result = cashIncome.Update();

                    if (result)
                    {
                        // On a successful save the order's ID and IDFieldName go back to the
                        // caller. The order is disposed before s is closed and disposed.
                        ReturnID returnID = new ReturnID();

                        returnID.ID = cashIncome.ID;
                        returnID.IDFieldName = cashIncome.IDFieldName;

                        cashIncome.Dispose();

                        s.CloseDatabase();
                        s.Dispose();

                        return Ok(returnID);
                    }
                    else
                    {
                        // A false Update disposes the order and falls through to the shared exit,
                        // which reports the errors and closes s.
                        cashIncome.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // The exception message is added to the errors on s with code -1 and the action
                // name, so the combined list below carries it.
                t.AddError(s, -1, e.Message, "", "", "CashIncomeOrdersController", "PostCashIncomeOrder",
                    "JaldaDorWebService", "JaldaDor",
                    ErrorTypeENUM.ErrorType_Error);
            }

            // This is the common exit for a rejected token, a failed Update and a caught
            // exception. Errors are read from s before it is closed.
            OAErrors = t.CombineErrors(s, token);

            s.CloseDatabase();
            s.Dispose();

            return BadRequest(OAErrors);
        }

        #endregion

        #region PUT

        // PUT: api/CashIncomeOrder
        [HttpPut]
        public async Task<IActionResult> PutCashIncomeOrder(CashIncomeOrderUpdate cashIncomeOrder)
        {
            DataBase s;
            string message = "";
            string scode = "";
            string token = "";
            DateTime expiration = DateTime.MinValue;
            List<OAWebAPI.Models.Error> OAErrors = new List<OAWebAPI.Models.Error>();

            s = new DataBase();

            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn l = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (l.Connect(cashIncomeOrder.Token, ref s, ref token))
                {
                    bool result;

                    OA_BusinessObject.CashIncomeOrder cashIncome = new OA_BusinessObject.CashIncomeOrder();

                    // Get loads the existing order by OA_TransactionsID. If it fails, the action
                    // returns 400 at once with the errors gathered so far, and no field is
                    // changed.
                    result = cashIncome.Get(cashIncomeOrder.OA_TransactionsID, s, false);

                    if (!result)
                    {
                        OAErrors = t.CombineErrors(s, token);

                        cashIncome.Dispose();

                        s.CloseDatabase();
                        s.Dispose();

                        return BadRequest(OAErrors);
                    }

                    // Same partial update as POST, applied over loaded values. A PUT with only
                    // Amount changes the amount and keeps every other stored field.
                    if (cashIncomeOrder.Amount != null)
                    {
                        cashIncome.Amount = cashIncomeOrder.Amount.Value;
                    }
                    if (cashIncomeOrder.Appendix != null)
                    {
                        cashIncome.Appendix = cashIncomeOrder.Appendix;
                    }
                    if (cashIncomeOrder.Base != null)
                    {
                        cashIncome.Base = cashIncomeOrder.Base;
                    }
                    // Account references and their IDs are again copied independently. Sending
                    // only one of a pair changes that one and leaves its partner as loaded.
                    if (cashIncomeOrder.CashAccountInOtherCurrency != null)
                    {
                        cashIncome.CashAccountInOtherCurrency = cashIncomeOrder.CashAccountInOtherCurrency;
                    }
                    if (cashIncomeOrder.CashAccountInOtherCurrencyID != null)
                    {
                        cashIncome.CashAccountInOtherCurrencyID = cashIncomeOrder.CashAccountInOtherCurrencyID.Value;
                    }
                    if (cashIncomeOrder.CashAccountInRegisterCurrency != null)
                    {
                        cashIncome.CashAccountInRegisterCurrency = cashIncomeOrder.CashAccountInRegisterCurrency;
                    }
                    if (cashIncomeOrder.CashAccountInRegisterCurrencyID != null)
                    {
                        cashIncome.CashAccountInRegisterCurrencyID = cashIncomeOrder.CashAccountInRegisterCurrencyID.Value;
                    }
                    if (cashIncomeOrder.CashAccountNameInOtherCurrency != null)
                    {
                        cashIncome.CashAccountNameInOtherCurrency = cashIncomeOrder.CashAccountNameInOtherCurrency;
                    }
                    if (cashIncomeOrder.CashAccountNameInRegisterCurrency != null)
                    {
                        cashIncome.CashAccountNameInRegisterCurrency = cashIncomeOrder.CashAccountNameInRegisterCurrency;
                    }
                    if (cashIncomeOrder.CashflowCategories != null)
                    {
                        cashIncome.CashflowCategories = cashIncomeOrder.CashflowCategories;
                    }
                    if (cashIncomeOrder.CashflowCategoriesName != null)
                    {
                        cashIncome.CashflowCategoriesName = cashIncomeOrder.CashflowCategoriesName;
                    }
                    if (cashIncomeOrder.CashierID != null)
                    {
                        cashIncome.CashierID = cashIncomeOrder.CashierID.Value;
                    }
                    if (cashIncomeOrder.CorrAccount != null)
                    {
                        cashIncome.CorrAccount = cashIncomeOrder.CorrAccount;
                    }
                    if (cashIncomeOrder.CostCentreName != null)
                    {
                        cashIncome.CostCentreName = cashIncomeOrder.CostCentreName;
                    }
                    if (cashIncomeOrder.Currency != null)
                    {
                        cashIncome.Currency = cashIncomeOrder.Currency;
                    }
                    if (cashIncomeOrder.DocumentDate != null)
                    {
                        cashIncome.DocumentDate = cashIncomeOrder.DocumentDate.Value;
                    }
                    // The request's DocumentNumber again maps to TransactionDocumentNumber.
                    if (cashIncomeOrder.DocumentNumber != null)
                    {
                        cashIncome.TransactionDocumentNumber = cashIncomeOrder.DocumentNumber;
                    }
                    if (cashIncomeOrder.Memorial != null)
                    {
                        cashIncome.Memorial = cashIncomeOrder.Memorial.Value;
                    }
                    if (cashIncomeOrder.OA_AccountsID != null)
                    {
                        cashIncome.OA_AccountsID = cashIncomeOrder.OA_AccountsID.Value;
                    }
                    if (cashIncomeOrder.OA_CashflowCategoriesID != null)
                    {
                        cashIncome.OA_CashflowCategoriesID = cashIncomeOrder.OA_CashflowCategoriesID.Value;
                    }
                    if (cashIncomeOrder.OA_CostCentreID != null)
                    {
                        cashIncome.OA_CostCentreID = cashIncomeOrder.OA_CostCentreID.Value;
                    }
                    if (cashIncomeOrder.OA_CurrenciesID != null)
                    {
                        cashIncome.OA_CurrenciesID = cashIncomeOrder.OA_CurrenciesID.Value;
                    }
                    if (cashIncomeOrder.OA_StatusID != null)
                    {
                        cashIncome.OA_StatusID = cashIncomeOrder.OA_StatusID.Value;
                    }
                    if (cashIncomeOrder.Payer != null)
                    {
                        cashIncome.Payer = cashIncomeOrder.Payer;
                    }
                    if (cashIncomeOrder.PayerID != null)
                    {
                        cashIncome.PayerID = cashIncomeOrder.PayerID.Value;
                    }
                    if (cashIncomeOrder.PurposeCode != null)
                    {
                        cashIncome.PurposeCode = cashIncomeOrder.PurposeCode;
                    }
                    if (cashIncomeOrder.Status != null)
                    {
                        cashIncome.Status = cashIncomeOrder.Status;
                    }

                    // On an update, entries are rebuilt only when the caller asks with true.
                    // Otherwise the order is saved with no entry step.
                    if (cashIncomeOrder.CreateAccountingEntries != null)
                    {
                        if (cashIncomeOrder.CreateAccountingEntries == true)
                        {
                            // On PUT, Clear removes whatever rows the returned entries table holds
                            // before CreateTransactionEntries builds new ones.
                            DataTable dt = cashIncome.GetDataTableTransactionEntries();
                            dt.Clear();

                            // A failed rebuild returns 400 before Update, so the loaded order is
                            // not written back.
                            result = cashIncome.CreateTransactionEntries();

                            if (!result)
                            {
                                OAErrors = t.CombineErrors(s, token);

                                cashIncome.Dispose();

                                s.CloseDatabase();
                                s.Dispose();

                                return BadRequest(OAErrors);
                            }
                        }
                    }

                    // Update writes the modified order, including any rebuilt entries step above,
                    // in a single call.
                    result = cashIncome.Update();

                    if (result)
                    {
                        ReturnID returnID = new ReturnID();

                        returnID.ID = cashIncome.ID;
                        returnID.IDFieldName = cashIncome.IDFieldName;

                        cashIncome.Dispose();

                        s.CloseDatabase();
                        s.Dispose();

                        return Ok(returnID);
                    }
                    else
                    {
                        // Failure here disposes the order, and the shared exit builds the 400
                        // response.
                        cashIncome.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // Recorded with code -1 and this action's name, then turned into a 400 by the
                // shared exit.
                t.AddError(s, -1, e.Message, "", "", "CashIncomeOrdersController", "PutCashIncomeOrder",
                    "JaldaDorWebService", "JaldaDor",
                    ErrorTypeENUM.ErrorType_Error);
            }

            OAErrors = t.CombineErrors(s, token);

            s.CloseDatabase();
            s.Dispose();

            return BadRequest(OAErrors);
        }

        #endregion

        #region DELETE

        // DELETE: api/CashIncomeOrder
        [HttpDelete]
        public async Task<IActionResult> DeleteCashIncomeOrder(CashIncomeOrderDelete cashIncomeOrder)
        {
            DataBase s;
            string message = "";
            string scode = "";
            string token = "";
            DateTime expiration = DateTime.MinValue;
            List<OAWebAPI.Models.Error> OAErrors = new List<OAWebAPI.Models.Error>();

            s = new DataBase();

            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn l = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (l.Connect(cashIncomeOrder.Token, ref s, ref token))
                {
                    bool result;

                    OA_BusinessObject.CashIncomeOrder cashIncome = new OA_BusinessObject.CashIncomeOrder();

                    // Delete receives OA_TransactionsID directly, with no prior Get. Its bool
                    // result alone decides the response.
                    result = cashIncome.Delete(cashIncomeOrder.OA_TransactionsID, s, false);

                    if (result)
                    {
                        ReturnID returnID = new ReturnID();
                        // The returned ID and IDFieldName are whatever the order holds after
                        // Delete has run.
                        returnID.ID = cashIncome.ID;
                        returnID.IDFieldName = cashIncome.IDFieldName;

                        cashIncome.Dispose();

                        s.CloseDatabase();
                        s.Dispose();

                        return Ok(returnID);
                    }
                    else
                    {
                        // A false Delete disposes the order, and the shared exit returns the
                        // errors left on s.
                        cashIncome.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from Delete or Connect are recorded here with code -1 and passed to
                // the shared exit.
                t.AddError(s, -1, e.Message, "", "", "CashIncomeOrdersController", "DeleteCashIncomeOrder",
                    "JaldaDorWebService", "JaldaDor",
                    ErrorTypeENUM.ErrorType_Error);
            }

            OAErrors = t.CombineErrors(s, token);

            s.CloseDatabase();
            s.Dispose();

            return BadRequest(OAErrors);
        }

        #endregion


    }
}
