/*
 * Handles a POST that loads one cash outlay order by its transaction ID and returns it as a
 * CashOutLayOrderListItem that includes its accounting entries. The request token is checked by
 * LogOn.Connect, which receives the DataBase object and a string by reference. The business object
 * then loads the order through that DataBase. Its header fields, including receiver, document and
 * DateAndPlace, are copied onto the response model, and each row of the entries DataTable is
 * converted into a TransactionEntry. A false result from Connect or GetByID, or any exception,
 * produces a 400 response with the list from Tools.CombineErrors, and each return path first
 * closes and disposes the DataBase.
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
    /// API за извличане на операция Издаване в брой през касата по ID
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Menegerial transactions")]
    public class GetCashOutLayOrderByIDController : ControllerBase
    {
        private readonly ILogger<GetCashOutLayOrderByIDController> _logger;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="logger"></param>
        public GetCashOutLayOrderByIDController(ILogger<GetCashOutLayOrderByIDController> logger)
        {
            // The logger arrives through ASP.NET Core dependency injection when the framework
            // builds this controller for a request.
            _logger = logger;
        }

        /// <summary>
        /// Извличаща пълният масив с разработките на операция Касов разход
        /// </summary>
        /// <param name="cashOutLayOrder"></param>
        /// <returns>
        /// CashOutLayOrderListItem
        /// <para>{</para>
        /// <para>   [int] OA_TransactionsID;</para>
        /// <para>   [int] Memorial;</para>
        /// <para>   [DateTime] DateAndPlace;</para>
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
        /// <para>   [string] Receiver;</para>
        /// <para>   [string] Document;</para>
        /// <para>   [string] Status;</para>
        /// <para>   [int?] OA_CurrenciesID;</para>
        /// <para>   [int?] OA_AccountsID;</para>
        /// <para>   [int?] CashierID;</para>
        /// <para>   [int?] ReceiverID;</para>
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
        public async Task<ActionResult<CashOutLayOrderListItem>> PostCashOutLayOrder(OAWebAPI.Models.CashOutLayOrder cashOutLayOrder)
        {
            // With [ApiController] on the class, the model is bound from the JSON request body,
            // and binding or validation failures are answered with 400 before this code executes.
            DataBase d;
            // Must hold a value before it is passed by ref to Connect; afterwards it travels
            // unchanged to every CombineErrors call.
            string p = "";
            // Index for the entry loop, declared outside it.
            int i;

            // Empty until a failure path overwrites it with the CombineErrors result; a successful
            // request never reads it.
            List<OAWebAPI.Models.Error> StructErrors = new List<OAWebAPI.Models.Error>();
            // Built outside the try so the catch can use it for AddError, CombineErrors and
            // teardown whatever line throws.
            d = new DataBase();
            Tools tools = new Tools();
            // LogOn and Tools are new per request, so nothing carries over from one call to the
            // next.
            LogOn login = new LogOn();
            try
            {
                // Nothing is loaded unless the token is accepted. Connect gets d and p by ref and
                // may replace them, and the code after it works with the instances it leaves.
                if (login.Connect(cashOutLayOrder.Token, ref d, ref p))
                {
                    OAWebAPI.Models.CashOutLayOrderListItem cashOutLayOrderListItem;
                    OAWebAPI.Models.TransactionEntry transactionEntryItem;

                    // This business object is disposed on both the load failure path and the
                    // success path.
                    OA_BusinessObject.CashOutLayOrder coCashOutLayOrder = new OA_BusinessObject.CashOutLayOrder();
                    // Loads the order for the ID in the request through the DataBase that Connect
                    // handled; on false the method returns before any mapping.
                    bool boolResult = coCashOutLayOrder.GetByID(cashOutLayOrder.OA_TransactionsID, d, false);
                    if (!boolResult)
                    {
                        // Errors are gathered before anything is closed; then the business object,
                        // then the DataBase, are released, matching the order used on success.
                        StructErrors = tools.CombineErrors(d, p);
                        coCashOutLayOrder.Dispose();
                        d.CloseDatabase();
                        d.Dispose();
                        return BadRequest(StructErrors);
                    }

                    // OA_TransactionsID in the response is the ID reported by the loaded object,
                    // not the value the client posted; the remaining fields are copied property by
                    // property, so each new model field needs its own assignment.
                    cashOutLayOrderListItem = new OAWebAPI.Models.CashOutLayOrderListItem();
                    cashOutLayOrderListItem.OA_TransactionsID = coCashOutLayOrder.ID;
                    cashOutLayOrderListItem.Amount = coCashOutLayOrder.Amount;
                    cashOutLayOrderListItem.Appendix = coCashOutLayOrder.Appendix;
                    cashOutLayOrderListItem.Base = coCashOutLayOrder.Base;
                    cashOutLayOrderListItem.CashAccountInOtherCurrency = coCashOutLayOrder.CashAccountInOtherCurrency;
                    cashOutLayOrderListItem.CashAccountInOtherCurrencyID = coCashOutLayOrder.CashAccountInOtherCurrencyID;
                    cashOutLayOrderListItem.CashAccountInRegisterCurrency = coCashOutLayOrder.CashAccountInRegisterCurrency;
                    cashOutLayOrderListItem.CashAccountInRegisterCurrencyID = coCashOutLayOrder.CashAccountInRegisterCurrencyID;
                    cashOutLayOrderListItem.CashAccountNameInOtherCurrency = coCashOutLayOrder.CashAccountNameInOtherCurrency;
                    cashOutLayOrderListItem.CashAccountNameInRegisterCurrency = coCashOutLayOrder.CashAccountNameInRegisterCurrency;
                    cashOutLayOrderListItem.CashflowCategories = coCashOutLayOrder.CashflowCategories;
                    cashOutLayOrderListItem.CashflowCategoriesName = coCashOutLayOrder.CashflowCategoriesName;
                    cashOutLayOrderListItem.Cashier = coCashOutLayOrder.Cashier;
                    cashOutLayOrderListItem.CashierID = coCashOutLayOrder.CashierID;
                    cashOutLayOrderListItem.CorrAccount = coCashOutLayOrder.CorrAccount;
                    cashOutLayOrderListItem.CorrAccountName = coCashOutLayOrder.CorrAccountName;
                    cashOutLayOrderListItem.CostCentreName = coCashOutLayOrder.CostCentreName;
                    cashOutLayOrderListItem.Currency = coCashOutLayOrder.Currency;
                    // DateAndPlace and DocumentDate are both copied, so the response carries each
                    // separately.
                    cashOutLayOrderListItem.DateAndPlace = coCashOutLayOrder.DateAndPlace;
                    cashOutLayOrderListItem.Document = coCashOutLayOrder.Document;
                    cashOutLayOrderListItem.DocumentalConfirm = coCashOutLayOrder.DocumentalConfirm;
                    cashOutLayOrderListItem.DocumentDate = coCashOutLayOrder.DocumentDate;
                    cashOutLayOrderListItem.DocumentNumber = coCashOutLayOrder.DocumentNumber;
                    cashOutLayOrderListItem.Memorial = coCashOutLayOrder.Memorial;
                    cashOutLayOrderListItem.OA_AccountsID = coCashOutLayOrder.OA_AccountsID;
                    cashOutLayOrderListItem.OA_CashflowCategoriesID = coCashOutLayOrder.OA_CashflowCategoriesID;
                    cashOutLayOrderListItem.OA_CostCentreID = coCashOutLayOrder.OA_CostCentreID;
                    cashOutLayOrderListItem.OA_CurrenciesID = coCashOutLayOrder.OA_CurrenciesID;
                    cashOutLayOrderListItem.OA_StatusID = coCashOutLayOrder.OA_StatusID;
                    cashOutLayOrderListItem.OA_TransactionTypesID = coCashOutLayOrder.OA_TransactionTypesID;
                    cashOutLayOrderListItem.PurposeCode = coCashOutLayOrder.PurposeCode;
                    // Receiver and ReceiverID are copied as a pair, as are Cashier and CashierID,
                    // so a name and its ID always come from the same loaded object.
                    cashOutLayOrderListItem.Receiver = coCashOutLayOrder.Receiver;
                    cashOutLayOrderListItem.ReceiverID = coCashOutLayOrder.ReceiverID;
                    cashOutLayOrderListItem.ReflectInformationInEntries = coCashOutLayOrder.ReflectInformationInEntries;
                    cashOutLayOrderListItem.Status = coCashOutLayOrder.Status;
                    // Entry rows are fetched only after a successful GetByID. Each column is
                    // addressed by its display name, so a column the table lacks makes the DataRow
                    // indexer throw ArgumentException, and the request ends in 400 through the
                    // catch.
                    DataTable dt = coCashOutLayOrder.GetDataTableTransactionEntries();
                    // When the table has no rows, TransactionEntries is left as the model created
                    // it and the order is returned without entries.
                    if (dt.Rows.Count > 0)
                    {
                        for (i = 0; i < dt.Rows.Count; i++)
                        {
                            transactionEntryItem = new OAWebAPI.Models.TransactionEntry();
                            // These two IDs are cast directly from the row, without NullValue;
                            // DBNull or a non-int value throws InvalidCastException and fails the
                            // whole request.
                            transactionEntryItem.OA_EntriesID = (int)dt.Rows[i]["OA_EntriesID"];
                            transactionEntryItem.OA_TransactionsID = (int)dt.Rows[i]["OA_TransactionsID"];
                            // String columns fall back to an empty string through Tools.NullValue.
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
                            // The numeric value is cast to AmountCalculationTypeENUM without
                            // validation, so a stored 5 becomes enum value 5 whether or not a
                            // member is named for it, and the fallback gives 0.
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
                            // Boolean columns fall back to "false"; Convert.ToBoolean accepts
                            // "True" or "False" in any case when given text and throws
                            // FormatException for other text, which the catch reports as 400.
                            transactionEntryItem.IsRateFixed = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Is rate fixed"], "false"));
                            transactionEntryItem.InternalTurnover = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Internal turnover"], "false"));
                            transactionEntryItem.ActionInCaseDisbalance = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Action in case disbalance"], "0"));
                            transactionEntryItem.AccountNonBalance = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Account nonbalance"], "false"));
                            transactionEntryItem.OA_AccountsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_AccountsID"], "0"));
                            transactionEntryItem.MainEntry = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Main entry"], "false"));
                            // MainEntryID and the other integer IDs use a "0" fallback, so the
                            // response holds 0 instead of null for them.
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
                            // Related transaction ID falls back to 0 while the related document
                            // number just below falls back to an empty string.
                            transactionEntryItem.RelatedOA_TransactionsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Related OA_TransactionsID"], "0"));
                            transactionEntryItem.RelatedDocumentNumber = Tools.NullValue(dt.Rows[i]["Related document number"], "");

                            // Entries keep the row order of the DataTable in the response list.
                            cashOutLayOrderListItem.TransactionEntries.Add(transactionEntryItem);
                        }
                    }

                    // Resources are released before the model is returned; ActionResult<T>
                    // converts it implicitly into a 200 response with the order as the body.
                    coCashOutLayOrder.Dispose();
                    d.CloseDatabase();
                    d.Dispose();
                    return cashOutLayOrderListItem;
                }
                else
                {
                    // The token was rejected, so no business object was created; errors are
                    // collected first, then the DataBase is closed and disposed.
                    StructErrors = tools.CombineErrors(d, p);
                    d.CloseDatabase();
                    d.Dispose();
                    return BadRequest(StructErrors);
                }
            }
            catch (Exception ex)
            {
                // Records the exception message on d with code -1 and fixed source strings, so it
                // appears in the CombineErrors result that follows.
                tools.AddError(d, -1, ex.Message, "", "", "GetCashOutLayOrderByIDController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);

                // Returns the same 400 error-list shape as the other failure paths.
                StructErrors = tools.CombineErrors(d, p);
                d.CloseDatabase();
                d.Dispose();
                return BadRequest(StructErrors);
            }
        }

    }
}
