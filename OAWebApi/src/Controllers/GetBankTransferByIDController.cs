/*
 * Serves a POST endpoint that takes a bank-transfer request carrying a session token and a
 * transaction ID, connects to the database through LogOn.Connect, loads that transfer with
 * BankTransfers.GetByID and returns it as a BankTransferListItem with its entries attached. The
 * header fields are copied one to one from the loaded BankTransfers object. The entries come from
 * a DataTable whose columns are read by display-style names and converted row by row into
 * TransactionEntry objects. Logon failure, lookup failure and any thrown exception all end in a
 * 400 response whose body is the list from Tools.CombineErrors, and each exit path closes and
 * disposes the DataBase itself because there is no finally block.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System.Data;
using System.Text.Json;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token drops the "Controller" suffix, so the route is
    /// api/GetBankTransferByID. [ApiController] makes the complex BankTransfer parameter bind from
    /// the request body and turns model-binding failures into a 400 before the action runs.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]

    [ApiExplorerSettings(GroupName = "Accounting - Menegerial transactions")]
    public class GetBankTransferByIDController : ControllerBase
    {
        private readonly ILogger<GetBankTransferByIDController> _logger;

        public GetBankTransferByIDController(ILogger<GetBankTransferByIDController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Only Token and OA_TransactionsID are read from the bound BankTransfer. Every other field
        /// it carries is ignored by this action.
        /// </summary>
        [HttpPost]

        public async Task<ActionResult<BankTransferListItem>> PostListProps(BankTransfer bankTransfer)
        {
            DataBase DB;
            string SQL = "";
            string ConnectionString = "";
            string Msg = "";
            int Error;
            DateTime CreateDate = DateTime.MinValue;
            // Each failure path replaces this list with the result of Tools.CombineErrors before
            // returning it.
            List<Error> Errors = new List<Error>();

            // DB is created before the try block so that the catch block always has a non-null
            // instance to log to, close and dispose.
            DB = new DataBase();
            Tools Tools = new Tools();
            LogOn LogOn = new LogOn();

            try
            {
                // Connect receives DB and ConnectionString by ref, so it may replace the instance
                // or fill in the string. That string is passed to every later CombineErrors call.
                // A false result skips straight to the rejection after this block.
                if (LogOn.Connect(bankTransfer.Token, ref DB, ref ConnectionString))
                {
                    BankTransferListItem? Transaction;
                    TransactionEntry? TransactionEntry;
                    BankTransfers BankTransfers = new BankTransfers();

                    // On failure the BankTransfers object is disposed before the database is
                    // closed, the same order used on the success path.
                    if (!BankTransfers.GetByID(bankTransfer.OA_TransactionsID, DB, false))
                    {
                        Errors = Tools.CombineErrors(DB, ConnectionString);
                        BankTransfers.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(Errors);
                    }

                    Transaction = new BankTransferListItem();

                    // Every header field is copied explicitly. A property added to BankTransfers
                    // appears in the response only once it is assigned here.
                    Transaction.OA_TransactionsID = BankTransfers.ID;
                    Transaction.AdditionalInfo = BankTransfers.AdditionalInfo;
                    Transaction.Amount = BankTransfers.Amount;
                    Transaction.BankAccount = BankTransfers.BankAccount;
                    Transaction.BankAccountName = BankTransfers.BankAccountName;
                    Transaction.BankAccountsID = BankTransfers.BankAccountsID;
                    Transaction.Comment = BankTransfers.Comment;
                    Transaction.CostCentreName = BankTransfers.CostCentreName;
                    Transaction.DocumentalConfirm = BankTransfers.DocumentalConfirm;
                    Transaction.DocumentDate = BankTransfers.DocumentDate;
                    Transaction.DocumentNumber = BankTransfers.DocumentNumber;
                    Transaction.OA_CostCentreID = BankTransfers.OA_CostCentreID;
                    Transaction.OA_StatusID = BankTransfers.OA_StatusID;
                    Transaction.OA_TransactionTypesID = BankTransfers.OA_TransactionTypesID;
                    Transaction.Payer = BankTransfers.Payer;
                    Transaction.PayerBankAccount = BankTransfers.PayerBankAccount;
                    Transaction.PayerBankCode = BankTransfers.PayerBankCode;
                    Transaction.PayerBankID = BankTransfers.PayerBankID;
                    Transaction.PayerBankName = BankTransfers.PayerBankName;
                    Transaction.PayerCode = BankTransfers.PayerCode;
                    Transaction.PayerID = BankTransfers.PayerID;
                    Transaction.Receiver = BankTransfers.Receiver;
                    Transaction.ReceiverBankAccount = BankTransfers.ReceiverBankAccount;
                    Transaction.ReceiverBankCode = BankTransfers.ReceiverBankCode;
                    Transaction.ReceiverBankID = BankTransfers.ReceiverBankID;
                    Transaction.ReceiverBankName = BankTransfers.ReceiverBankName;
                    Transaction.ReceiverCode = BankTransfers.ReceiverCode;
                    Transaction.ReceiverID = BankTransfers.ReceiverID;
                    Transaction.ReceiverParentAccount = BankTransfers.ReceiverParentAccount;
                    Transaction.ReceiverParentAccountName = BankTransfers.ReceiverParentAccountName;
                    Transaction.ReceiverParentAccountsID = BankTransfers.ReceiverParentAccountsID;
                    Transaction.ReflectInformationInEntries = BankTransfers.ReflectInformationInEntries;
                    Transaction.Status = BankTransfers.Status;
                    Transaction.TaxPayerCode = BankTransfers.TaxPayerCode;
                    Transaction.TaxPayerName = BankTransfers.TaxPayerName;
                    Transaction.TreasuryCode = BankTransfers.TreasuryCode;

                    // One row per transaction entry. Columns are addressed by name, and the
                    // DataRow indexer throws ArgumentException for a name the table lacks. The
                    // catch block turns that into a 400 rather than a partial result.
                    DataTable TransactionEntries = BankTransfers.GetDataTableTransactionEntries();

                    // When there are no rows, the response carries the item's TransactionEntries
                    // collection exactly as the BankTransferListItem constructor left it. The Add
                    // call below also relies on that collection existing.
                    if (TransactionEntries.Rows.Count > 0)
                    {
                        for(int i = 0; i < TransactionEntries.Rows.Count; i++)
                        {
                            TransactionEntry = new TransactionEntry();
                            // These two IDs are unboxed with a direct cast rather than Convert. A
                            // DBNull or a non-int value, such as a long, throws
                            // InvalidCastException, which lands in the catch block. Both columns
                            // must therefore hold non-null int values.
                            TransactionEntry.OA_EntriesID = (int)TransactionEntries.Rows[i]["OA_EntriesID"];
                            TransactionEntry.OA_TransactionsID = (int)TransactionEntries.Rows[i]["OA_TransactionsID"];
                            // Text columns fall back to an empty string, so a null account code
                            // reaches the client as "" rather than null.
                            TransactionEntry.Account = Tools.NullValue(TransactionEntries.Rows[i]["Account"], "");
                            TransactionEntry.AccountName = Tools.NullValue(TransactionEntries.Rows[i]["Account name"], "");
                            TransactionEntry.DebitAmount = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Debit amount"], "0"));
                            TransactionEntry.CreditAmount = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Credit amount"], "0"));
                            TransactionEntry.Currency = Tools.NullValue(TransactionEntries.Rows[i]["Currency"], "");
                            TransactionEntry.DebitQuantity = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Debit quantity"], "0"));
                            TransactionEntry.CreditQuantity = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Credit quantity"], "0"));
                            TransactionEntry.Unit = Tools.NullValue(TransactionEntries.Rows[i]["Unit"], "");
                            TransactionEntry.CostCentre = Tools.NullValue(TransactionEntries.Rows[i]["Cost centre"], "");
                            TransactionEntry.CostUnit = Tools.NullValue(TransactionEntries.Rows[i]["Cost unit"], "");
                            // Casting an int to an enum does not check that the value is defined.
                            // A stored 7 becomes (AmountCalculationTypeENUM)7 even without a
                            // matching member, and a null becomes member 0.
                            TransactionEntry.AmountCalculationType = (AmountCalculationTypeENUM)Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["Amount calculation type"], "0"));
                            TransactionEntry.Comment = Tools.NullValue(TransactionEntries.Rows[i]["Comment"], "");
                            TransactionEntry.CashFlow = Tools.NullValue(TransactionEntries.Rows[i]["Cash flow"], "");
                            TransactionEntry.Memorial = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["Memorial"], "0"));
                            TransactionEntry.Rate = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Rate"], "0"));
                            TransactionEntry.DebitEquivalent = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Debit equivalent"], "0"));
                            TransactionEntry.CreditEquivalent = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Credit equivalent"], "0"));
                            TransactionEntry.Rate2 = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Rate2"], "0"));
                            TransactionEntry.DebitEquivalent2 = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Debit equivalent2"], "0"));
                            TransactionEntry.CreditEquivalent2 = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Credit equivalent2"], "0"));
                            TransactionEntry.StockRegisterRate = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Stock register rate"], "0"));
                            TransactionEntry.DebitStock = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Debit stock"], "0"));
                            TransactionEntry.CreditStock = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Credit stock"], "0"));
                            TransactionEntry.DebitStockAvailable = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Debit stock available"], "0"));
                            TransactionEntry.CreditStockAvailable = Convert.ToDouble(Tools.NullValue(TransactionEntries.Rows[i]["Credit stock available"], "0"));
                            // Boolean columns fall back to the text "False", which
                            // Convert.ToBoolean accepts case-insensitively. Any text other than
                            // "True" or "False" throws FormatException.
                            TransactionEntry.IsRateFixed = Convert.ToBoolean(Tools.NullValue(TransactionEntries.Rows[i]["Is rate fixed"], "False"));
                            TransactionEntry.InternalTurnover = Convert.ToBoolean(Tools.NullValue(TransactionEntries.Rows[i]["Internal turnover"], "False"));
                            TransactionEntry.ActionInCaseDisbalance = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["Action in case disbalance"], "0"));
                            TransactionEntry.AccountNonBalance = Convert.ToBoolean(Tools.NullValue(TransactionEntries.Rows[i]["Account nonbalance"], "False"));
                            // Foreign-key style IDs default to 0 when null, so a client sees 0
                            // rather than a missing value for an absent link.
                            TransactionEntry.OA_AccountsID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["OA_AccountsID"], "0"));
                            TransactionEntry.MainEntry = Convert.ToBoolean(Tools.NullValue(TransactionEntries.Rows[i]["Main entry"], "False"));
                            TransactionEntry.MainEntryID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["MainEntryID"], "0"));
                            TransactionEntry.OA_CashflowCategoriesID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["OA_CashflowCategoriesID"], "0"));
                            TransactionEntry.OA_CurrenciesID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["OA_CurrenciesID"], "0"));
                            TransactionEntry.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["OA_CostCentreID"], "0"));
                            TransactionEntry.OA_CostUnitID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["OA_CostUnitID"], "0"));
                            TransactionEntry.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["OA_StockUnitsID"], "0"));
                            TransactionEntry.AccountLeaf = Convert.ToBoolean(Tools.NullValue(TransactionEntries.Rows[i]["Account leaf"], "False"));
                            TransactionEntry.AccountClose = Convert.ToBoolean(Tools.NullValue(TransactionEntries.Rows[i]["Account close"], "False"));
                            TransactionEntry.AccountType = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["Account type"], "0"));
                            TransactionEntry.OA_DebitorCreditorID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["OA_DebitorCreditorID"], "0"));
                            TransactionEntry.IsPerson = Convert.ToBoolean(Tools.NullValue(TransactionEntries.Rows[i]["Is person"], "False"));
                            TransactionEntry.OA_ItemsID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["OA_ItemsID"], "0"));
                            TransactionEntry.ItemType = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["Item type"], "0"));
                            TransactionEntry.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
                            TransactionEntry.RegisterUnit = Tools.NullValue(TransactionEntries.Rows[i]["Register unit"], "");
                            TransactionEntry.HasADoubleRegistrationUnit = Convert.ToBoolean(Tools.NullValue(TransactionEntries.Rows[i]["Has a double registration unit"], "False"));
                            TransactionEntry.AccountCategory = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["Account category"], "0"));
                            TransactionEntry.AccountWriteOffmethod = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["Account writeOff method"], "0"));
                            // Related entry and transaction links use the same zero default. A
                            // zero here means the row held no related ID.
                            TransactionEntry.RelatedOA_EntriesID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["Related OA_EntriesID"], "0"));
                            TransactionEntry.TransferWithinCostCentreGroup = Convert.ToBoolean(Tools.NullValue(TransactionEntries.Rows[i]["Transfer within cost centre group"], "False"));
                            TransactionEntry.OA_CostCentreGroupID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["OA_CostCentreGroupID"], "0"));
                            TransactionEntry.CorrOA_AccountsID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["CorrOA_AccountsID"], "0"));
                            TransactionEntry.CorrespondentAccount = Tools.NullValue(TransactionEntries.Rows[i]["Correspondent account"], "");
                            TransactionEntry.RelatedOA_TransactionsID = Convert.ToInt32(Tools.NullValue(TransactionEntries.Rows[i]["Related OA_TransactionsID"], "0"));
                            TransactionEntry.RelatedDocumentNumber = Tools.NullValue(TransactionEntries.Rows[i]["Related document number"], "");

                            // Each entry is added in DataTable row order, so the response
                            // preserves whatever order GetDataTableTransactionEntries produced.
                            Transaction.TransactionEntries.Add(TransactionEntry);
                        }
                    }

                    // The business object is released before the database connection is closed and
                    // disposed. After this point neither may be used again.
                    BankTransfers.Dispose();
                    DB.CloseDatabase();
                    DB.Dispose();
                    // Returning the object directly lets ActionResult<T> wrap it as a 200 OK with
                    // the item serialized as JSON.
                    return Transaction;
                }

                // Reached only when LogOn.Connect returned false. Here the error list is built
                // from whatever state Connect left in DB and ConnectionString, and no
                // BankTransfers object exists yet to dispose.
                Errors = Tools.CombineErrors(DB, ConnectionString);
                DB.CloseDatabase();
                DB.Dispose();
                return BadRequest(Errors);
            }
            catch (Exception e)
            {
                // The exception message is recorded on DB with code -1 and the error-type flag
                // before CombineErrors runs, so the returned list is gathered after that entry has
                // been added. The literal method and source names passed here are what the logged
                // entry carries, whatever this action is called.
                Tools.AddError(DB, -1, e.Message, "", "", this.GetType().Name, "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                // The catch path does not dispose a BankTransfers instance that the try block may
                // have created. Only the database is closed and disposed before the 400 is
                // returned.
                Errors = Tools.CombineErrors(DB, ConnectionString);
                DB.CloseDatabase();
                DB.Dispose();
                return BadRequest(Errors);
            }
        }
    }
}
