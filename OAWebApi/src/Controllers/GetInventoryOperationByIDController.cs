/*
 * Loads one stocktaking document by its id and returns it as a response model. After LogOn.Connect
 * accepts the token, InventoryOperation.Get reads the document through DB, the header properties
 * are copied onto an InventoryOperationListItem, and each row of the document's item DataTable
 * becomes an InventoryOperationItem. DB is the shared state: Connect sets it up, Get reads through
 * it, and errors recorded on it are merged by CombineErrors into the BadRequest body. Each of the
 * four exits (success, failed lookup, failed login, exception) closes and disposes DB before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using OA_BusinessObject;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Returns one stocktaking document, its header and all its lines, looked up by the transaction
    /// id in the request.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetInventoryOperationByIDController : ControllerBase
    {

        private readonly ILogger<GetInventoryOperationByIDController> _logger;

        /// <summary>
        /// ASP.NET Core creates a controller per request and injects the logger here, so no field
        /// carries state from one request to the next.
        /// </summary>
        public GetInventoryOperationByIDController(ILogger<GetInventoryOperationByIDController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The route resolves to api/GetInventoryOperationByID, because the [controller] token
        /// drops the Controller suffix. With [ApiController], a JSON body that fails model
        /// validation is answered with 400 before this method runs.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<InventoryOperationListItem>> PostInventoryOperation(OAWebAPI.Models.Transaction InventoryOperation)
        {
            // DB is created before the try block so that the catch can still record the exception
            // on it and close it.
            DataBase DB;
            // UserName starts as an empty string, so a non-null value reaches CombineErrors even
            // when Connect writes nothing into it.
            string UserName = "";

            // T supplies AddError and CombineErrors, which write to and read from the error list
            // held on DB.
            Tools T;
            int i;

            // Every BadRequest is preceded by a CombineErrors call, so this initial empty list is
            // not returned on any path.
            List<Error> Errors = new List<Error>();

            DB = new DataBase();
            T = new Tools();
            // Connect takes DB by ref and may replace the instance. All later calls use whatever
            // DB holds after Connect returns.
            LogOn LogOn = new LogOn();
            // Login, lookup and mapping share one try block, so any exception thrown in them ends
            // in a single 400 carrying its message.
            try
            {
                // UserName is passed where the other endpoints pass their error string, and it is
                // the same value later handed to CombineErrors.
                if (LogOn.Connect(InventoryOperation.Token, ref DB, ref UserName))
                {
                    // A fresh document object is created for each request, and Get fills it from
                    // the database through DB.
                    InventoryOperation InventoryOperation1 = new InventoryOperation();
                    // The third argument is false on this path; a failed lookup, such as an
                    // unknown id, returns the errors recorded on DB.
                    if (!(InventoryOperation1.Get(InventoryOperation.OA_TransactionsID, DB, false)))
                    {
                        // The document is disposed before the connection closes, matching the
                        // order used on the success path.
                        Errors = T.CombineErrors(DB, UserName);
                        InventoryOperation1.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        // The 400 body is the serialized Error list. No part of the document is
                        // returned when the lookup fails.
                        return BadRequest(Errors);
                    }

                    // The header is copied field by field; a field added to the document shows up
                    // in the response only when it is also mapped here.
                    InventoryOperationListItem R = new InventoryOperationListItem();

                    // The id is taken from the loaded document, not from the request, so the
                    // response reflects what was actually read.
                    R.OA_TransactionsID = InventoryOperation1.ID;

                    // Amount, Excise and Rate are taken as the loaded document holds them. No
                    // header totals are recomputed from the lines here.
                    R.Amount = InventoryOperation1.Amount;
                    R.CorrespondentExpenseAccount = InventoryOperation1.CorrespondentExpenseAccount;
                    R.CostCentreName = InventoryOperation1.CostCentreName;
                    R.Currency = InventoryOperation1.Currency;
                    R.DocumentalConfirm = InventoryOperation1.DocumentalConfirm;
                    R.DocumentComment = InventoryOperation1.DocumentComment;
                    R.DocumentDate = InventoryOperation1.DocumentDate;
                    R.DocumentNumber = InventoryOperation1.DocumentNumber;
                    R.Excise = InventoryOperation1.Excise;
                    R.ExpenseAccountForFixedAssetWriteOff = InventoryOperation1.ExpenseAccountForFixedAssetWriteOff;
                    R.ExpenseForWriteOffAccount = InventoryOperation1.ExpenseForWriteOffAccount;
                    R.IncomesAccountForSupply = InventoryOperation1.IncomesAccountForSupply;
                    R.IncomesAccountForUntaxed = InventoryOperation1.IncomesAccountForUntaxed;
                    R.IncomesAccountForZeroVAT = InventoryOperation1.IncomesAccountForZeroVAT;
                    R.IsRateFixed = InventoryOperation1.IsRateFixed;
                    R.NonOperatingProfitAccount = InventoryOperation1.NonOperatingProfitAccount;
                    // Account and reference fields come in pairs, a name property and an OA_...ID
                    // property. Each half is copied on its own line, so adding a new reference
                    // means mapping both halves.
                    R.OA_CorrespondentExpenseAccountID = InventoryOperation1.OA_CorrespondentExpenseAccountID;
                    R.OA_CostCentreID = InventoryOperation1.OA_CostCentreID;
                    R.OA_CurrenciesID = InventoryOperation1.OA_CurrenciesID;
                    R.OA_ExpenseAccountForFixedAssetWriteOffID = InventoryOperation1.OA_ExpenseAccountForFixedAssetWriteOffID;
                    R.OA_ExpenseForWriteOffAccountsID = InventoryOperation1.OA_ExpenseForWriteOffAccountsID;
                    R.OA_IncomesAccountForSupplyID = InventoryOperation1.OA_IncomesAccountForSupplyID;
                    R.OA_IncomesAccountForUntaxedID = InventoryOperation1.OA_IncomesAccountForUntaxedID;
                    R.OA_IncomesAccountForZeroVATID = InventoryOperation1.OA_IncomesAccountForZeroVATID;
                    R.OA_NonOperatingProfitAccountID = InventoryOperation1.OA_NonOperatingProfitAccountID;
                    R.OA_ParentForResponsiblePersonsID = InventoryOperation1.OA_ParentForResponsiblePersonsID;
                    R.OA_PayableExciseAccountsID = InventoryOperation1.OA_PayableExciseAccountsID;
                    R.OA_ProfitTaxPayableAccountID = InventoryOperation1.OA_ProfitTaxPayableAccountID;
                    R.OA_SalePriceTypesID = InventoryOperation1.OA_SalePriceTypesID;
                    // OA_StatusID here and Status further down are copied separately. The response
                    // shows whatever pair the document holds.
                    R.OA_StatusID = InventoryOperation1.OA_StatusID;
                    R.OA_TransactionTypesID = InventoryOperation1.OA_TransactionTypesID;
                    R.OrderDate = InventoryOperation1.OrderDate;
                    R.OrderNumber = InventoryOperation1.OrderNumber;
                    R.OwnerVATType = InventoryOperation1.OwnerVATType;
                    R.ParentForResponsiblePerson = InventoryOperation1.ParentForResponsiblePerson;
                    R.PayableExciseAccount = InventoryOperation1.PayableExciseAccount;
                    R.PayableVATAccount = InventoryOperation1.PayableVATAccount;
                    R.ProfitTaxPayableAccount = InventoryOperation1.ProfitTaxPayableAccount;
                    R.ProfitTaxRate = InventoryOperation1.ProfitTaxRate;
                    R.Rate = InventoryOperation1.Rate;
                    R.ReflectInformationInEntries = InventoryOperation1.ReflectInformationInEntries;
                    R.Status = InventoryOperation1.Status;
                    // A header property not listed in this block keeps the default value the
                    // response model gives it.
                    R.SalePriceType = InventoryOperation1.SalePriceType;

                    // Column names with spaces must match the item table exactly; a renamed column
                    // throws here and becomes an internal error in the catch.
                    System.Data.DataTable data = InventoryOperation1.GetDataTableItems();
                    // With no lines, InventoryOperationItems is left as the model creates it.
                    if (data.Rows.Count > 0)
                    {
                        // The table is not changed inside the loop, so Rows.Count stays the same
                        // on every pass.
                        for (i = 0; i < data.Rows.Count; i++)
                        {
                            // Each row gets a new item object, so no value carries over from one
                            // line to the next.
                            InventoryOperationItem nextItem = new InventoryOperationItem();
                            // The two entry and transaction ids are cast directly, with no null
                            // guard, so a DBNull value in either throws an InvalidCastException.
                            nextItem.OA_ManagerialEntriesID = (int)data.Rows[i]["OA_ManagerialEntriesID"];
                            // The line's transaction id is read from the row, not copied from R,
                            // so each line carries its own stored value.
                            nextItem.OA_TransactionsID = (int)data.Rows[i]["OA_TransactionsID"];
                            // Every other column goes through NullValue with a fallback: an empty
                            // string for text, "0" for numbers, "false" for flags.
                            nextItem.InventoryNumber = Tools.NullValue(data.Rows[i]["Inventory number"], 
                                                                        "");
                            // The fallback is a string, so Convert parses it with the current
                            // culture; "0" parses in every culture.
                            nextItem.OA_ItemsID = Convert.ToInt32(Tools.NullValue(data.Rows[i]["OA_ItemsID"], 
                                                                                    "0"));
                            // A NULL code or item name comes back as an empty string, so callers
                            // get empty text rather than null in these fields.
                            nextItem.Code = Tools.NullValue(data.Rows[i]["Code"], 
                                                            "");
                            nextItem.Item = Tools.NullValue(data.Rows[i]["Item"], 
                                                            "");
                            // A numeric value stored as a string with a culture-specific decimal
                            // separator would be parsed by the server's culture.
                            nextItem.StockBalance = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Stock balance"], 
                                                                                        "0"));
                            // A quantity and its unit name are read separately. A NULL unit
                            // becomes empty while the quantity keeps its value, and the reverse
                            // also holds.
                            nextItem.StockBalanceUnit = Tools.NullValue(data.Rows[i]["Stock balance unit"], 
                                                                        "");
                            nextItem.ActualStockBalance = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Actual stock balance"], 
                                                                                            "0"));
                            nextItem.ActualStockBalanceUnit = Tools.NullValue(data.Rows[i]["Actual stock balance unit"], 
                                                                                "");
                            // Excess and Shortage are read as stored values. They are not derived
                            // here from StockBalance and ActualStockBalance.
                            nextItem.Excess = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Excess"], 
                                                                                "0"));
                            nextItem.Shortage = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Shortage"], 
                                                                                    "0"));
                            nextItem.IdentityNumber = Tools.NullValue(data.Rows[i]["Identity number"], 
                                                                        "");
                            nextItem.ResponsiblePerson = Tools.NullValue(data.Rows[i]["Responsible person"], 
                                                                            "");
                            // Price, Amount, VAT and Excise each fall back on their own. For
                            // example, a NULL VAT with Amount 150 gives VAT 0 and Amount 150, so a
                            // missing VAT reads as zero.
                            nextItem.Price = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Price"], 
                                                                                "0"));
                            nextItem.Amount = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Amount"], 
                                                                                "0"));
                            nextItem.VATRate = Convert.ToDouble(Tools.NullValue(data.Rows[i]["VATRate"], 
                                                                                "0"));
                            nextItem.VAT = Convert.ToDouble(Tools.NullValue(data.Rows[i]["VAT"], 
                                                                            "0"));
                            nextItem.ExciseRate = Convert.ToDouble(Tools.NullValue(data.Rows[i]["ExciseRate"], 
                                                                                    "0"));
                            nextItem.Excise = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Excise"], 
                                                                                "0"));
                            // UnitPrimeCost and PrimeCost are copied independently. Nothing checks
                            // that one matches the other multiplied by a quantity.
                            nextItem.UnitPrimeCost = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Unit prime cost"], 
                                                                                        "0"));
                            nextItem.PrimeCost = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Prime cost"], 
                                                                                    "0"));
                            nextItem.CostCentre = Tools.NullValue(data.Rows[i]["Cost centre"], 
                                                                    "");
                            nextItem.RegisterParentAccount = Tools.NullValue(data.Rows[i]["Register parent account"], 
                                                                                "");
                            // A NULL item type becomes 0, which cannot be told apart from a stored
                            // 0.
                            nextItem.ItemType = Convert.ToInt32(Tools.NullValue(data.Rows[i]["Item type"], 
                                                                                "0"));
                            nextItem.QuantityInRegisterUnit = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Quantity in register unit"], 
                                                                                                "0"));
                            // A NULL reference id becomes 0, so a consumer of these fields has to
                            // treat 0 as "no reference".
                            nextItem.OA_EntriesID = Convert.ToInt32(Tools.NullValue(data.Rows[i]["OA_EntriesID"], 
                                                                                    "0"));
                            nextItem.OA_AccountsID = Convert.ToInt32(Tools.NullValue(data.Rows[i]["OA_AccountsID"], 
                                                                                    "0"));
                            nextItem.ErrorPointer = Convert.ToInt32(Tools.NullValue(data.Rows[i]["ErrorPointer"], 
                                                                                    "0"));
                            nextItem.ItemVATType = Convert.ToInt32(Tools.NullValue(data.Rows[i]["Item VAT type"], 
                                                                                    "0"));
                            // The sale-price fields form a group of amount, currency id and name,
                            // and unit id and name. Each part falls back to its default on its own
                            // when NULL.
                            nextItem.ItemSalePrice = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Item sale price"], 
                                                                                        "0"));
                            nextItem.ItemSalePriceOA_CurrenciesID = Convert.ToInt32(Tools.NullValue(data.Rows[i]["ItemSalePriceOA_CurrenciesID"], 
                                                                                    "0"));
                            nextItem.ItemSalePriceCurrency = Tools.NullValue(data.Rows[i]["Item sale price currency"], 
                                                                                "");
                            nextItem.ItemSalePriceOA_StockUnitsID = Convert.ToInt32(Tools.NullValue(data.Rows[i]["ItemSalePriceOA_StockUnitsID"], 
                                                                                                    "0"));
                            nextItem.ItemSalePriceUnit = Tools.NullValue(data.Rows[i]["Item sale price unit"], 
                                                                            "");
                            nextItem.ItemSalePriceInSaleCurrencyAndUnit = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Item sale price in sale currency and unit"], 
                                                                                                            "0"));
                            // Convert.ToBoolean accepts "true" or "false" strings and real
                            // booleans, but not "0" or "1" as strings.
                            nextItem.HasADoubleRegistrationUnit = Convert.ToBoolean(Tools.NullValue(data.Rows[i]["Has a double registration unit"], 
                                                                                                        "false"));
                            nextItem.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(Tools.NullValue(data.Rows[i]["OA_StockUnitsIDRegisterUnit"], 
                                                                                                    "0"));
                            nextItem.RegisterUnit = Tools.NullValue(data.Rows[i]["Register unit"], 
                                                                            "");
                            nextItem.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(data.Rows[i]["OA_CostCentreID"], 
                                                                                        "0"));
                            // A NULL sequence number becomes 0, so several lines can all show 0.
                            nextItem.SequenceNumber = Convert.ToInt32(Tools.NullValue(data.Rows[i]["SequenceNumber"], 
                                                                                        "0"));
                            nextItem.OA_AccountsIDExpenseAccount = Convert.ToInt32(Tools.NullValue(data.Rows[i]["OA_AccountsIDExpenseAccount"], 
                                                                                                    "0"));
                            nextItem.ItemWriteOffExpenseAccount = Tools.NullValue(data.Rows[i]["Item write-off expense account"], 
                                                                                    "");
                            nextItem.OA_StockUnitsIDStockBalance = Convert.ToInt32(Tools.NullValue(data.Rows[i]["OA_StockUnitsIDStockBalance"], 
                                                                                                    "0"));
                            // The two stock-unit ids belong to different balances, one for the
                            // stock balance and one for the actual stock unit. They are read from
                            // separate columns and may differ.
                            nextItem.OA_StockUnitsIDActualStockUnit = Convert.ToInt32(Tools.NullValue(data.Rows[i]["OA_StockUnitsIDActualStockUnit"],
                                                                                                        "0"));
                            nextItem.BalanceStockInActualUnit = Convert.ToDouble(Tools.NullValue(data.Rows[i]["Balance stock in actual unit"], 
                                                                                                    "0"));
                            // The debtor/creditor id and its VAT type both fall back to 0 when
                            // NULL.
                            nextItem.OA_DebitorCreditorID = Convert.ToInt32(Tools.NullValue(data.Rows[i]["OA_DebitorCreditorID"], 
                                                                                            "0"));
                            nextItem.DebitorCreditorVATType = Convert.ToInt32(Tools.NullValue(data.Rows[i]["DebitorCreditorVATType"], 
                                                                                                "0"));
                            nextItem.Comment = Tools.NullValue(data.Rows[i]["Comment"], 
                                                                "");
                            nextItem.OA_CostUnitID = Convert.ToInt32(Tools.NullValue(data.Rows[i]["OA_CostUnitID"], 
                                                                                    "0"));
                            // Cost unit is the last mapped column. Any other column in the table
                            // is left out of the response.
                            nextItem.CostUnit = Tools.NullValue(data.Rows[i]["Cost unit"], 
                                                                "");

                            // Lines are added in the table's row order; SequenceNumber is copied
                            // but the list is not sorted by it.
                            R.InventoryOperationItems.Add(nextItem);
                        }
                    }

                    // R holds only copied values, so the document and the connection can be
                    // released before R is returned.
                    InventoryOperation1.Dispose();
                    DB.CloseDatabase();
                    DB.Dispose();
                    // Returning the model directly gives a 200 through ActionResult's implicit
                    // conversion.
                    return R;
                }
                else
                {
                    // A failed login leaves no document object open, so only the connection is
                    // closed.
                    Errors = T.CombineErrors(DB, UserName);
                    // On this path the error list combines whatever Connect recorded on DB with
                    // the text it wrote into UserName.
                    DB.CloseDatabase();
                    DB.Dispose();
                    return BadRequest(Errors);
                }
            }
            catch (Exception exception)
            {
                // Runs for any exception during lookup or mapping; the document object is not
                // disposed on this path.
                T.AddError(DB, -1, exception.Message, "", "", "GetInventoryOperationByIDController", "PostInventoryOperation", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                // CombineErrors runs after AddError, so the exception message is returned together
                // with any errors recorded earlier on DB.
                Errors = T.CombineErrors(DB, UserName);
                DB.CloseDatabase();
                DB.Dispose();

                // Even when some of the header or lines were already mapped, the 400 response
                // carries only the error list.
                return BadRequest(Errors);
            }
        }
    }
}
