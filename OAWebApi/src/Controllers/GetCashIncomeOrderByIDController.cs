/*
 * Handles a POST that loads one cash income order by its transaction ID and returns it as a
 * CashIncomeOrderListItem that includes its accounting entries. The request token goes first to
 * LogOn.Connect, which receives the DataBase object and a string by reference. The business object
 * then loads the order through that same DataBase. Its header properties are copied onto the
 * response model, and each row of its entries DataTable becomes a TransactionEntry. A false return
 * from Connect or GetByID, or any thrown exception, ends in a 400 response carrying the list built
 * by Tools.CombineErrors, and each return path closes and disposes the DataBase first.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using OA_BusinessObject;
using GalmeBex;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// API за извличане на операция Получаване в брой през касата по ID
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Menegerial transactions")]
    public class GetCashIncomeOrderByIDController : ControllerBase
    {
        private readonly ILogger<GetCashIncomeOrderByIDController> _logger;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="logger"></param>
        public GetCashIncomeOrderByIDController(ILogger<GetCashIncomeOrderByIDController> logger)
        {
            // ASP.NET Core creates a controller instance per request and supplies the logger
            // through dependency injection, so this field lives only as long as one request.
            _logger = logger;
        }

        /// <summary>
        /// Извличаща пълният масив с разработките на операция Касов приход
        /// </summary>
        /// <param name="cashIncomeOrder"></param>
        /// <returns>
        /// CashIncomeOrderListItem
        /// <para>{</para>
        /// <para>   [int] OA_TransactionsID;</para>
        /// <para>   [int] Memorial;</para>
        /// <para>   [DateTime?] DocumentDate;</para>
        /// <para>   [string] Base;</para>
        /// <para>   [double] Amount;</para>
        /// <para>   [string] Appendix;</para>
        /// <para>   [string] Currency;</para>
        /// <para>   [string] CorrAccount;</para>
        /// <para>   [string] CorrAccountName;</para>
        /// <para>   [bool] ReflectInformationInEntries;</para>
        /// <para>   [string] PurposeCode;</para>
        /// <para>   [string] CashAccountInOtherCurrency;</para>
        /// <para>   [string] CashAccountNameInOtherCurrency;</para>
        /// <para>   [string] CashAccountInRegisterCurrency;</para>
        /// <para>   [string] CashAccountNameInRegisterCurrency;</para>
        /// <para>   [string] CostCentreName;</para>
        /// <para>   [string] CashflowCategories;</para>
        /// <para>   [string] CashflowCategoriesName;</para>
        /// <para>   [string] Cashier;</para>
        /// <para>   [string] Payer;</para>
        /// <para>   [string] Status;</para>
        /// <para>   [int?] OA_CurrenciesID;</para>
        /// <para>   [int?] OA_AccountsID;</para>
        /// <para>   [int?] CashierID;</para>
        /// <para>   [int?] PayerID;</para>
        /// <para>   [int?] OA_CostCentreID;</para>
        /// <para>   [int?] OA_StatusID;</para>
        /// <para>   [int?] OA_TransactionTypesID;</para>
        /// <para>   [int?] OA_CashflowCategoriesID;</para>
        /// <para>   [int?] CashAccountInRegisterCurrencyID;</para>
        /// <para>   [int?] CashAccountInOtherCurrencyID;</para>
        /// <para>   [bool?] DocumentalConfirm;</para>
        /// <para>   [int?] DocumentNumber;</para>
        /// <para>   [List of TransactionEntry] TransactionEntries;</para>
        /// <para>}</para>
        /// <para>List of Error:</para>
        /// <para>{</para>
        /// <para>   [int] ID;</para>
        /// <para>   [string] Descripions;</para>
        /// <para>   [string] TechInformation;</para>
        /// <para>   [string] Provider;</para>
        /// <para>   [string] Path;</para>
        /// <para>   [DateTime] Time;</para>
        /// <para>   [string] Method;</para>
        /// <para>   [string] DataBaseIdentifier;</para>
        /// <para>   [int] EnumType;</para>
        /// <para>   [string] Type;</para>
        /// <para>}</para>
        /// </returns>
        [HttpPost]
        public async Task<ActionResult<CashIncomeOrderListItem>> PostCashIncomeOrder(OAWebAPI.Models.CashIncomeOrder cashIncomeOrder)
        {
            // Because the class carries [ApiController], the request model is bound from the JSON
            // body, and a body that fails binding or validation is rejected with 400 before this
            // method runs.
            DataBase d;
            // Set to an empty string because it is passed by ref to Connect, and C# requires ref
            // arguments to be definitely assigned; whatever Connect leaves in it is later handed
            // to CombineErrors.
            string p = "";
            // Loop index declared up front and used only by the entry loop below.
            int i;

            // Starts empty and is replaced, not appended to, by the CombineErrors result on each
            // failure path; the success path returns without touching it.
            List<OAWebAPI.Models.Error> StructErrors = new List<OAWebAPI.Models.Error>();
            // Created before the try so the catch block can still record the error on it, then
            // close and dispose it, if anything inside throws.
            d = new DataBase();
            Tools tools = new Tools();
            // A fresh LogOn and Tools are created for every request, so no state is kept between
            // calls.
            LogOn login = new LogOn();
            try
            {
                // The token decides whether anything is loaded: on false the else branch returns
                // 400 at once. Passing d and p by ref lets Connect replace either instance, and
                // every later call uses whatever Connect leaves behind.
                if (login.Connect(cashIncomeOrder.Token, ref d, ref p))
                {
                    OAWebAPI.Models.CashIncomeOrderListItem cashIncomeOrderListItem;
                    OAWebAPI.Models.TransactionEntry transactionEntryItem;

                    // Created per request and disposed on both the GetByID failure path and the
                    // success path.
                    OA_BusinessObject.CashIncomeOrder coCashIncomeOrder = new OA_BusinessObject.CashIncomeOrder();
                    // Loads the order whose ID the client sent, using the DataBase that Connect
                    // handled; a false result stops the request here before any data is copied.
                    bool boolResult = coCashIncomeOrder.GetByID(cashIncomeOrder.OA_TransactionsID, d, false);
                    if (!boolResult)
                    {
                        // Errors are collected while the DataBase is still open, then the business
                        // object is disposed before the database is closed and disposed; the
                        // success path keeps the same teardown order.
                        StructErrors = tools.CombineErrors(d, p);
                        coCashIncomeOrder.Dispose();
                        d.CloseDatabase();
                        d.Dispose();
                        return BadRequest(StructErrors);
                    }

                    // The response's OA_TransactionsID is taken from the loaded object's ID rather
                    // than from the request, and every other header field is copied one to one, so
                    // a new field on the model needs its own line here.
                    cashIncomeOrderListItem = new OAWebAPI.Models.CashIncomeOrderListItem();
                    cashIncomeOrderListItem.OA_TransactionsID = coCashIncomeOrder.ID;
                    cashIncomeOrderListItem.Amount = coCashIncomeOrder.Amount;
                    cashIncomeOrderListItem.Appendix = coCashIncomeOrder.Appendix;
                    cashIncomeOrderListItem.Base = coCashIncomeOrder.Base;
                    cashIncomeOrderListItem.CashAccountInOtherCurrency = coCashIncomeOrder.CashAccountInOtherCurrency;
                    cashIncomeOrderListItem.CashAccountInOtherCurrencyID = coCashIncomeOrder.CashAccountInOtherCurrencyID;
                    cashIncomeOrderListItem.CashAccountInRegisterCurrency = coCashIncomeOrder.CashAccountInRegisterCurrency;
                    cashIncomeOrderListItem.CashAccountInRegisterCurrencyID = coCashIncomeOrder.CashAccountInRegisterCurrencyID;
                    cashIncomeOrderListItem.CashAccountNameInOtherCurrency = coCashIncomeOrder.CashAccountNameInOtherCurrency;
                    cashIncomeOrderListItem.CashAccountNameInRegisterCurrency = coCashIncomeOrder.CashAccountNameInRegisterCurrency;
                    cashIncomeOrderListItem.CashflowCategories = coCashIncomeOrder.CashflowCategories;
                    cashIncomeOrderListItem.CashflowCategoriesName = coCashIncomeOrder.CashflowCategoriesName;
                    cashIncomeOrderListItem.Cashier = coCashIncomeOrder.Cashier;
                    cashIncomeOrderListItem.CashierID = coCashIncomeOrder.CashierID;
                    cashIncomeOrderListItem.CorrAccount = coCashIncomeOrder.CorrAccount;
                    cashIncomeOrderListItem.CorrAccountName = coCashIncomeOrder.CorrAccountName;
                    cashIncomeOrderListItem.CostCentreName = coCashIncomeOrder.CostCentreName;
                    cashIncomeOrderListItem.Currency = coCashIncomeOrder.Currency;
                    cashIncomeOrderListItem.DocumentalConfirm = coCashIncomeOrder.DocumentalConfirm;
                    cashIncomeOrderListItem.DocumentDate = coCashIncomeOrder.DocumentDate;
                    cashIncomeOrderListItem.DocumentNumber = coCashIncomeOrder.DocumentNumber;
                    cashIncomeOrderListItem.Memorial = coCashIncomeOrder.Memorial;
                    cashIncomeOrderListItem.OA_AccountsID = coCashIncomeOrder.OA_AccountsID;
                    cashIncomeOrderListItem.OA_CashflowCategoriesID = coCashIncomeOrder.OA_CashflowCategoriesID;
                    cashIncomeOrderListItem.OA_CostCentreID = coCashIncomeOrder.OA_CostCentreID;
                    cashIncomeOrderListItem.OA_CurrenciesID = coCashIncomeOrder.OA_CurrenciesID;
                    cashIncomeOrderListItem.OA_StatusID = coCashIncomeOrder.OA_StatusID;
                    cashIncomeOrderListItem.OA_TransactionTypesID = coCashIncomeOrder.OA_TransactionTypesID;
                    cashIncomeOrderListItem.Payer = coCashIncomeOrder.Payer;
                    cashIncomeOrderListItem.PayerID = coCashIncomeOrder.PayerID;
                    cashIncomeOrderListItem.PurposeCode = coCashIncomeOrder.PurposeCode;
                    cashIncomeOrderListItem.ReflectInformationInEntries = coCashIncomeOrder.ReflectInformationInEntries;
                    cashIncomeOrderListItem.Status = coCashIncomeOrder.Status;
                    // Entries are read only after GetByID has succeeded. Columns are looked up by
                    // their display names, so a renamed or missing column makes the DataRow
                    // indexer throw ArgumentException, which the catch turns into a 400 response.
                    DataTable dt = coCashIncomeOrder.GetDataTableTransactionEntries();
                    // With zero rows the loop is skipped and the response keeps whatever
                    // TransactionEntries list the model was created with.
                    if (dt.Rows.Count > 0)
                    {
                        for (i = 0; i < dt.Rows.Count; i++)
                        {
                            transactionEntryItem = new OAWebAPI.Models.TransactionEntry();
                            // OA_EntriesID and OA_TransactionsID are unboxed with a direct cast
                            // instead of going through NullValue, so a DBNull or a non-int value
                            // in either column throws InvalidCastException and the whole request
                            // fails with 400.
                            transactionEntryItem.OA_EntriesID = (int)dt.Rows[i]["OA_EntriesID"];
                            transactionEntryItem.OA_TransactionsID = (int)dt.Rows[i]["OA_TransactionsID"];
                            // Text columns go through Tools.NullValue with an empty-string
                            // default.
                            transactionEntryItem.Account = Tools.NullValue(dt.Rows[i]["Account"], "");
                            transactionEntryItem.AccountName = Tools.NullValue(dt.Rows[i]["Account name"], "");
                            transactionEntryItem.DebitAmount = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Debit amount"], "0"));
                            transactionEntryItem.CreditAmount = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Credit amount"], "0"));
                            transactionEntryItem.Currency = Tools.NullValue(dt.Rows[i]["Currency"], "");
                            transactionEntryItem.DebitQuantity = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Debit quantity"], "0"));
                            transactionEntryItem.CreditQuantity = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Credit quantity"], "0"));
                            transactionEntryItem.Unit = Tools.NullValue(dt.Rows[i]["Unit"], "");
                            transactionEntryItem.CostCentre = Tools.NullValue(dt.Rows[i]["Cost centre"], "");
                            transactionEntryItem.CostUnit = Tools.NullValue(dt.Rows[i]["Cost unit"], "");
                            // The integer is cast straight to AmountCalculationTypeENUM without a
                            // range check, so a stored 7 becomes enum value 7 even if no named
                            // member has it, and the "0" default gives the value 0.
                            transactionEntryItem.AmountCalculationType = (AmountCalculationTypeENUM)Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Amount calculation type"], "0"));
                            transactionEntryItem.Comment = Tools.NullValue(dt.Rows[i]["Comment"], "");
                            transactionEntryItem.CashFlow = Tools.NullValue(dt.Rows[i]["Cash flow"], "");
                            transactionEntryItem.Memorial = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Memorial"], "0"));
                            transactionEntryItem.Rate = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Rate"], "0"));
                            transactionEntryItem.DebitEquivalent = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Debit equivalent"], "0"));
                            transactionEntryItem.CreditEquivalent = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Credit equivalent"], "0"));
                            transactionEntryItem.Rate2 = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Rate2"], "0"));
                            transactionEntryItem.DebitEquivalent2 = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Debit equivalent2"], "0"));
                            transactionEntryItem.CreditEquivalent2 = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Credit equivalent2"], "0"));
                            transactionEntryItem.StockRegisterRate = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Stock register rate"], "0"));
                            transactionEntryItem.DebitStock = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Debit stock"], "0"));
                            transactionEntryItem.CreditStock = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Credit stock"], "0"));
                            transactionEntryItem.DebitStockAvailable = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Debit stock available"], "0"));
                            transactionEntryItem.CreditStockAvailable = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Credit stock available"], "0"));
                            // Flags use a "false" default and Convert.ToBoolean, which accepts
                            // "True" or "False" in any letter case when the value is text; any
                            // other text throws FormatException and ends in the catch.
                            transactionEntryItem.IsRateFixed = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Is rate fixed"], "false"));
                            transactionEntryItem.InternalTurnover = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Internal turnover"], "false"));
                            transactionEntryItem.ActionInCaseDisbalance = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Action in case disbalance"], "0"));
                            transactionEntryItem.AccountNonBalance = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Account nonbalance"], "false"));
                            transactionEntryItem.OA_AccountsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_AccountsID"], "0"));
                            transactionEntryItem.MainEntry = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Main entry"], "false"));
                            // MainEntryID and the ID columns that follow become 0 whenever
                            // NullValue falls back to "0", so callers see 0 rather than null for
                            // these IDs.
                            transactionEntryItem.MainEntryID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["MainEntryID"], "0"));
                            transactionEntryItem.OA_CashflowCategoriesID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_CashflowCategoriesID"], "0"));
                            transactionEntryItem.OA_CurrenciesID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_CurrenciesID"], "0"));
                            transactionEntryItem.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_CostCentreID"], "0"));
                            transactionEntryItem.OA_CostUnitID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_CostUnitID"], "0"));
                            transactionEntryItem.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_StockUnitsID"], "0"));
                            transactionEntryItem.AccountLeaf = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Account leaf"], "false"));
                            transactionEntryItem.AccountClose = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Account close"], "false"));
                            transactionEntryItem.AccountType = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Account type"], "0"));
                            transactionEntryItem.OA_DebitorCreditorID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_DebitorCreditorID"], "0"));
                            transactionEntryItem.IsPerson = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Is person"], "false"));
                            transactionEntryItem.OA_ItemsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_ItemsID"], "0"));
                            transactionEntryItem.ItemType = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Item type"], "0"));
                            transactionEntryItem.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
                            transactionEntryItem.RegisterUnit = Tools.NullValue(dt.Rows[i]["Register unit"], "");
                            transactionEntryItem.HasADoubleRegistrationUnit = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Has a double registration unit"], "false"));
                            transactionEntryItem.AccountCategory = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Account category"], "0"));
                            transactionEntryItem.AccountWriteOffmethod = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Account writeOff method"], "0"));
                            transactionEntryItem.RelatedOA_EntriesID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Related OA_EntriesID"], "0"));
                            transactionEntryItem.TransferWithinCostCentreGroup = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Transfer within cost centre group"], "false"));
                            transactionEntryItem.OA_CostCentreGroupID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_CostCentreGroupID"], "0"));
                            transactionEntryItem.CorrOA_AccountsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["CorrOA_AccountsID"], "0"));
                            transactionEntryItem.CorrespondentAccount = Tools.NullValue(dt.Rows[i]["Correspondent account"], "");
                            // The related transaction ID and document number keep the same split:
                            // 0 for the ID, an empty string for the number.
                            transactionEntryItem.RelatedOA_TransactionsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Related OA_TransactionsID"], "0"));
                            transactionEntryItem.RelatedDocumentNumber = Tools.NullValue(dt.Rows[i]["Related document number"], "");

                            // Entries are appended in DataTable row order, so the response lists
                            // them in the order the business object returned them.
                            cashIncomeOrderListItem.TransactionEntries.Add(transactionEntryItem);
                        }
                    }

                    // Teardown runs before the return; ActionResult<T> converts the model
                    // implicitly, so the client receives 200 with the order as the JSON body.
                    coCashIncomeOrder.Dispose();
                    d.CloseDatabase();
                    d.Dispose();
                    return cashIncomeOrderListItem;
                }
                else
                {
                    // Login failed, so no business object exists yet; the errors are collected
                    // first, then only the DataBase is closed and disposed.
                    StructErrors = tools.CombineErrors(d, p);
                    d.CloseDatabase();
                    d.Dispose();
                    return BadRequest(StructErrors);
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on d with code -1 and fixed source strings, so
                // the CombineErrors call below includes it together with anything already
                // gathered.
                tools.AddError(d, -1, ex.Message, "", "", "GetCashIncomeOrderByIDController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);

                // Same response shape as the other failure paths: a 400 whose body is the combined
                // error list.
                StructErrors = tools.CombineErrors(d, p);
                d.CloseDatabase();
                d.Dispose();
                return BadRequest(StructErrors);
            }
        }

    }
}
