/*
 * Answers POST api/GetTransactionByID by opening a database session from the request token,
 * loading one accounting transaction by its OA_TransactionsID, and copying its header and each of
 * its entry rows into a TransactionListItem that becomes the response body. Control runs
 * LogOn.Connect, then OA_BusinessObject.Transaction.Get, then GetDataTableEntries. Every exit goes
 * through the same cleanup: dispose the business object where one exists, then close and dispose
 * the DataBase. A false Connect, a false Get or any exception ends in a 400 carrying the list that
 * Tools.CombineErrors builds from that database and session.
 */
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;

using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Any;
using System.Data;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route template expands to api/GetTransactionByID. ApiController makes the complex
    /// parameter bind from the request body and answers an invalid model with 400 before the action
    /// runs. GroupName files the endpoint under that group in the generated API description.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Entries")]
    public class GetTransactionByIDController : ControllerBase
    {
        private readonly ILogger<GetTransactionByIDController> _logger;

        public GetTransactionByIDController(ILogger<GetTransactionByIDController> logger)
        {
            _logger = logger;
        }

        // POST: api/GetTransactionByID
        [HttpPost]
        public async Task<ActionResult<TransactionListItem>> PostTransactionListItem(OAWebAPI.Models.Transaction transaction)
        {
            DataBase db;
            string str = "";
            string CoordinatesString = "";
            // Receives the session identifier from Connect by reference, and each error path
            // passes it to CombineErrors together with db.
            string sessionID = "";

            int i;

            DateTime date1 = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // Created before the try, so the catch block always has an instance to log into, close
            // and dispose, even when Connect itself throws.
            db = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // Connect reads the token from the request body and takes db and sessionID by
                // reference, so the connection it sets up is the one Get and the error calls use
                // afterwards. A false result leads to the else branch, which loads nothing.
                if (logOn.Connect(transaction.Token, ref db, ref sessionID))
                {
                    TransactionEntry listItem;
                    TransactionListItem listItems;

                    OA_BusinessObject.Transaction tran = new OA_BusinessObject.Transaction();
                    // A false result means nothing was loaded, so the header fields below must not
                    // be read from tran.
                    bool isFetched = tran.Get(transaction.OA_TransactionsID, db, false); ;

                    if(!isFetched)
                    {
                        // CombineErrors is given db, so it runs while the connection is still
                        // open, and the business object is disposed before the database it was
                        // loaded through.
                        Errors = tools.CombineErrors(db, sessionID);

                        tran.Dispose();
                        db.CloseDatabase();
                        db.Dispose();

                        return BadRequest(Errors);
                    }


                    // Header fields are copied one to one from the loaded object;
                    // OA_TransactionsID takes tran.ID, the loaded ID rather than the requested
                    // one.
                    listItems = new TransactionListItem();

                    listItems.OA_TransactionsID = tran.ID;
                    listItems.Amount = tran.Amount;
                    listItems.AutoFillAmountAndOA_CurrenciesID = tran.AutoFillAmountAndOA_CurrenciesID;
                    listItems.HasEntries = tran.HasEntries;
                    listItems.OA_CurrenciesID = tran.OA_CurrenciesID;
                    listItems.TransactionComment = tran.TransactionComment;
                    listItems.TransactionDate = tran.TransactionDate;
                    listItems.TransactionDelay = tran.TransactionDelay;
                    listItems.TransactionDocumentalConfirm = tran.TransactionDocumentalConfirm;
                    listItems.TransactionDocumentNumber = tran.TransactionDocumentNumber;
                    listItems.TransactionType = tran.TransactionType;
                    listItems.TransactionTypeGUID = tran.TransactionTypeGUID;

                    // Entry rows come back as a DataTable whose column names contain spaces, e.g.
                    // "Debit amount". A renamed or missing column makes the row indexer throw, and
                    // the catch turns that into a 400.
                    DataTable table = tran.GetDataTableEntries();

                    // With zero rows no entry is added and the response carries only the header
                    // fields.
                    if(table.Rows.Count > 0)
                    {
                        for(i = 0; i < table.Rows.Count; i++)
                        {
                            listItem = new TransactionEntry();

                            // The two key columns are unboxed straight to int, so they must hold a
                            // boxed Int32; DBNull or another numeric type throws
                            // InvalidCastException and the whole request fails in the catch block.
                            listItem.OA_EntriesID = (int)table.Rows[i]["OA_EntriesID"];
                            listItem.OA_TransactionsID = (int)table.Rows[i]["OA_TransactionsID"];
                            // Every other column goes through Tools.NullValue with a fallback text
                            // matched to the target type: "" for strings, "0" for numbers and
                            // "False" for flags, so the following Convert call has text it can
                            // parse.
                            listItem.Account = Tools.NullValue(table.Rows[i]["Account"], "");
                            listItem.AccountName = Tools.NullValue(table.Rows[i]["Account name"], "");
                            // Amounts, quantities and rates are converted to double; text that
                            // cannot be parsed throws FormatException, which aborts the whole
                            // request rather than skipping this entry.
                            listItem.DebitAmount = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Debit amount"], "0"));
                            listItem.CreditAmount = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Credit amount"], "0"));
                            listItem.Currency = Tools.NullValue(table.Rows[i]["Currency"], "");
                            listItem.DebitQuantity = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Debit quantity"], "0"));
                            listItem.CreditQuantity = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Credit quantity"], "0"));
                            listItem.Unit = Tools.NullValue(table.Rows[i]["Unit"], "");
                            listItem.CostCentre = Tools.NullValue(table.Rows[i]["Cost centre"], "");
                            listItem.CostUnit = Tools.NullValue(table.Rows[i]["Cost unit"], "");
                            // The integer is cast to AmountCalculationTypeENUM without a range
                            // check, so a value with no matching member is kept as is; the
                            // fallback gives 0.
                            listItem.AmountCalculationType = (AmountCalculationTypeENUM)Convert.ToInt32(Tools.NullValue(table.Rows[i]["Amount calculation type"], "0"));
                            listItem.Comment = Tools.NullValue(table.Rows[i]["Comment"], "");
                            listItem.CashFlow = Tools.NullValue(table.Rows[i]["Cash flow"], "");
                            listItem.Memorial = Convert.ToInt32(Tools.NullValue(table.Rows[i]["Memorial"], "0"));
                            listItem.Rate = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Rate"], "0"));
                            listItem.DebitEquivalent = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Debit equivalent"], "0"));
                            listItem.CreditEquivalent = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Credit equivalent"], "0"));
                            listItem.Rate2 = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Rate2"], "0"));
                            listItem.DebitEquivalent2 = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Debit equivalent2"], "0"));
                            listItem.CreditEquivalent2 = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Credit equivalent2"], "0"));
                            listItem.StockRegisterRate = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Stock register rate"], "0"));
                            listItem.DebitStock = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Debit stock"], "0"));
                            listItem.CreditStock = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Credit stock"], "0"));
                            listItem.DebitStockAvailable = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Debit stock available"], "0"));
                            listItem.CreditStockAvailable = Convert.ToDouble(Tools.NullValue(table.Rows[i]["Credit stock available"], "0"));
                            // When given text, Convert.ToBoolean accepts only True or False in any
                            // letter case, so a flag stored as text such as "1" would throw.
                            listItem.IsRateFixed = Convert.ToBoolean(Tools.NullValue(table.Rows[i]["Is rate fixed"], "False"));
                            listItem.InternalTurnover = Convert.ToBoolean(Tools.NullValue(table.Rows[i]["Internal turnover"], "False"));
                            listItem.ActionInCaseDisbalance = Convert.ToInt32(Tools.NullValue(table.Rows[i]["Action in case disbalance"], "0"));
                            listItem.AccountNonBalance = Convert.ToBoolean(Tools.NullValue(table.Rows[i]["Account nonbalance"], "False"));
                            listItem.OA_AccountsID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_AccountsID"], "0"));
                            listItem.MainEntry = Convert.ToBoolean(Tools.NullValue(table.Rows[i]["Main entry"], "False"));
                            listItem.MainEntryID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["MainEntryID"], "0"));
                            listItem.OA_CashflowCategoriesID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_CashflowCategoriesID"], "0"));
                            listItem.OA_CurrenciesID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_CurrenciesID"], "0"));
                            listItem.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_CostCentreID"], "0"));
                            listItem.OA_CostUnitID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_CostUnitID"], "0"));
                            listItem.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_StockUnitsID"], "0"));
                            listItem.AccountLeaf = Convert.ToBoolean(Tools.NullValue(table.Rows[i]["Account leaf"], "False"));
                            listItem.AccountClose = Convert.ToBoolean(Tools.NullValue(table.Rows[i]["Account close"], "False"));
                            listItem.AccountType = Convert.ToInt32(Tools.NullValue(table.Rows[i]["Account type"], "0"));
                            listItem.OA_DebitorCreditorID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_DebitorCreditorID"], "0"));
                            listItem.IsPerson = Convert.ToBoolean(Tools.NullValue(table.Rows[i]["Is person"], "False"));
                            listItem.OA_ItemsID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_ItemsID"], "0"));
                            listItem.ItemType = Convert.ToInt32(Tools.NullValue(table.Rows[i]["Item type"], "0"));
                            listItem.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
                            listItem.RegisterUnit = Tools.NullValue(table.Rows[i]["Register unit"], "");
                            listItem.HasADoubleRegistrationUnit = Convert.ToBoolean(Tools.NullValue(table.Rows[i]["Has a double registration unit"], "False"));

                            listItem.AccountCategory = Convert.ToInt32(Tools.NullValue(table.Rows[i]["Account category"], "0"));
                            listItem.AccountWriteOffmethod = Convert.ToInt32(Tools.NullValue(table.Rows[i]["Account writeOff method"], "0"));
                            listItem.RelatedOA_EntriesID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["Related OA_EntriesID"], "0"));
                            listItem.TransferWithinCostCentreGroup = Convert.ToBoolean(Tools.NullValue(table.Rows[i]["Transfer within cost centre group"], "False"));
                            listItem.OA_CostCentreGroupID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["OA_CostCentreGroupID"], "0"));

                            listItem.CorrOA_AccountsID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["CorrOA_AccountsID"], "0"));
                            listItem.CorrespondentAccount = Tools.NullValue(table.Rows[i]["Correspondent account"], "");
                            listItem.RelatedOA_TransactionsID = Convert.ToInt32(Tools.NullValue(table.Rows[i]["Related OA_TransactionsID"], "0"));
                            listItem.RelatedDocumentNumber = Tools.NullValue(table.Rows[i]["Related document number"], "");

                            // Entries are appended in DataTable row order, so the response keeps
                            // the order GetDataTableEntries produced.
                            listItems.TransactionEntries.Add(listItem);
                        }
                    }

                    // Normal cleanup: the business object first, then close and dispose the
                    // connection. The return below hands the model to ASP.NET Core as the 200
                    // body.
                    tran.Dispose();
                    db.CloseDatabase();
                    db.Dispose();

                    return listItems;
                }
                else
                {
                    // Connect returned false, so there is no business object to dispose; only the
                    // errors are gathered and the connection released.
                    Errors = tools.CombineErrors(db, sessionID);
                    db.CloseDatabase();
                    db.Dispose();

                    return BadRequest(Errors);
                }
            }
            catch (Exception Ex)
            {
                // The exception message is logged through AddError with code -1 and type
                // ErrorType_Error before the error list is combined and returned.
                tools.AddError(db, -1, Ex.Message, "", "", "GetTransactionByIDController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);

                Errors = tools.CombineErrors(db, sessionID);
                // Close and Dispose run here too, so the connection is released when an exception
                // interrupts any step above.
                db.CloseDatabase();
                db.Dispose();

                return BadRequest(Errors);
            }
        }
    }
}
