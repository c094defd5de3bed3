/*
 * Handles a POST that takes a token and a transaction ID and returns one foreign bank transfer
 * with all its entry lines. The token is checked with LogOn.Connect, which receives the DataBase
 * instance by ref. That same instance is then used by the business object lookup and by the error
 * helpers in Tools. The record's header fields are copied into a BankTransferForeignListItem, and
 * each row of its entry table becomes a TransactionEntry in that item's list. Every exit closes
 * and disposes the database. A failed login, a failed lookup or any exception returns 400 with the
 * errors that CombineErrors gathers from the database object and UserLag.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using OA_BusinessObject;
using GalmeBex;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Net.NetworkInformation;
using System.ServiceModel;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token resolves to the class name without its Controller suffix, so the
    /// endpoint is api/GetBankTransferForeignByID. GroupName only places the action under that
    /// heading in API explorer output.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Menegerial transactions")]

    public class GetBankTransferForeignByIDController : ControllerBase
    {
        /// <summary>
        /// Filled through the constructor by ASP.NET Core dependency injection.
        /// </summary>
        private readonly ILogger<GetBankTransferForeignByIDController> _logger;

        /// <summary>
        /// The framework creates a new controller for each request, so this constructor runs once
        /// per call and needs the logger registered in the container.
        /// </summary>
        public GetBankTransferForeignByIDController(ILogger<GetBankTransferForeignByIDController> logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// Because of [ApiController], the body model is bound from the request body. A body that
        /// fails model validation gets an automatic 400 before this method runs.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<BankTransferForeignListItem>> PostBankTransferForeign(OAWebAPI.Models.BankTransferForeign bankTransferForeign)
        {
            // One DataBase object carries the connection and the accumulated errors for the whole
            // request.
            DataBase myDataBase;
            // UserLag starts empty and is passed by ref to Connect, which can set it.
            // CombineErrors later receives it when it formats the error list.
            string ErrorString, MethodName, UserLag = "";
            DateTime StartTime;
            List<OAWebAPI.Models.Error> ErrorList;
            // Created before the try so that the catch block can still add errors to it, close it
            // and dispose it.
            myDataBase = new DataBase();

            // Tools supplies the error helpers; its NullValue method is static and is called
            // through the type.
            Tools tools = new Tools();
            // A new LogOn per request. Connect validates the token carried in the request model.
            LogOn _logOn = new LogOn();


            try
            {
                // Connect takes myDataBase by ref, so the instance used from here on is whatever
                // Connect leaves in the variable. A false result goes to the else branch, which
                // returns 400.
                if (_logOn.Connect(bankTransferForeign.Token, ref myDataBase, ref UserLag))
                {
                    // OK:
                    // get all the required data from specified record
                    // build a special user-defined object from the data
                    // return the object as result of the service

                    ErrorString = "";
                    // These locals are only assigned and do not take part in the response.
                    MethodName = "";
                    StartTime = DateTime.MinValue;

                    // Response object and the per-row entry object, both filled further down.
                    BankTransferForeignListItem bankTransferForeignListItem;
                    TransactionEntry transactionEntry;

                    // Business object that loads the transfer. It is disposed on both the
                    // not-found path and the success path.
                    OA_BusinessObject.BankTransferForeign UserObject_ = new OA_BusinessObject.BankTransferForeign();
                    // Looks up the transfer by the ID from the request body, using the session
                    // opened by Connect. The boolean result alone decides whether the handler
                    // continues.
                    bool Find_ = UserObject_.GetByID(bankTransferForeign.OA_TransactionsID, myDataBase, false);
                    // Lookup failed: report the errors held by the database object, release the
                    // business object and the database, and stop.
                    if (!Find_)
                    {
                        ErrorList = tools.CombineErrors(myDataBase, UserLag);
                        UserObject_.Dispose();
                        myDataBase.CloseDatabase();
                        myDataBase.Dispose();
                        // The body is the combined error list, not a plain message.
                        return BadRequest(ErrorList);
                    }

                    // extract data row from each item retreaved and build the answer
                    bankTransferForeignListItem = new BankTransferForeignListItem();

                    // The response key comes from the loaded object's ID, not from the request
                    // value.
                    bankTransferForeignListItem.OA_TransactionsID = UserObject_.ID;
                    bankTransferForeignListItem.AdditionalInfo = UserObject_.AdditionalInfo;
                    // The header fields are copied one to one. A field added to the model but not
                    // assigned here reaches the client with its default value.
                    bankTransferForeignListItem.Amount = UserObject_.Amount;
                    bankTransferForeignListItem.BankAccount = UserObject_.BankAccount;
                    bankTransferForeignListItem.BankAccountName = UserObject_.BankAccountName;
                    bankTransferForeignListItem.BankAccountsID = UserObject_.BankAccountsID;
                    bankTransferForeignListItem.BeneficiaryBankSWIFT = UserObject_.BeneficiaryBankSWIFT;
                    bankTransferForeignListItem.City = UserObject_.City;
                    bankTransferForeignListItem.Comment = UserObject_.Comment;
                    bankTransferForeignListItem.CostCentreName = UserObject_.CostCentreName;
                    bankTransferForeignListItem.CountryCode = UserObject_.CountryCode;
                    bankTransferForeignListItem.Currency = UserObject_.Currency;
                    bankTransferForeignListItem.CurrencyID = UserObject_.CurrencyID;
                    bankTransferForeignListItem.DebitAmountAccount = UserObject_.DebitAmountAccount;
                    bankTransferForeignListItem.DebitTransferAccount = UserObject_.DebitTransferAccount;
                    bankTransferForeignListItem.DocumentalConfirm = UserObject_.DocumentalConfirm;
                    bankTransferForeignListItem.DocumentDate = UserObject_.DocumentDate;
                    bankTransferForeignListItem.DocumentNumber = UserObject_.DocumentNumber;
                    bankTransferForeignListItem.IntermediateBankName = UserObject_.IntermediateBankName;
                    bankTransferForeignListItem.IntermediateBankServiceType = UserObject_.IntermediateBankServiceType;
                    bankTransferForeignListItem.IntermediateBankSWIFT = UserObject_.IntermediateBankSWIFT;
                    bankTransferForeignListItem.OA_CostCentreID = UserObject_.OA_CostCentreID;
                    bankTransferForeignListItem.OA_StatusID = UserObject_.OA_StatusID;
                    bankTransferForeignListItem.OA_TransactionTypesID = UserObject_.OA_TransactionTypesID;
                    bankTransferForeignListItem.Payer = UserObject_.Payer;
                    bankTransferForeignListItem.PayerAddress = UserObject_.PayerAddress;
                    bankTransferForeignListItem.PayerBankCode = UserObject_.PayerBankCode;
                    bankTransferForeignListItem.PayerBankID = UserObject_.PayerBankID;
                    bankTransferForeignListItem.PayerBankName = UserObject_.PayerBankName;
                    bankTransferForeignListItem.PayerCode = UserObject_.PayerCode;
                    bankTransferForeignListItem.PayerID = UserObject_.PayerID;

                    // Receiver fields follow the payer fields; each is again a direct copy from
                    // the business object.
                    bankTransferForeignListItem.Receiver = UserObject_.Receiver;
                    bankTransferForeignListItem.ReceiverAddress = UserObject_.ReceiverAddress;
                    bankTransferForeignListItem.ReceiverBankAccount = UserObject_.ReceiverBankAccount;
                    bankTransferForeignListItem.ReceiverBankCode = UserObject_.ReceiverBankCode;
                    bankTransferForeignListItem.ReceiverBankID = UserObject_.ReceiverBankID;
                    bankTransferForeignListItem.ReceiverBankName = UserObject_.ReceiverBankName;
                    bankTransferForeignListItem.ReceiverID = UserObject_.ReceiverID;
                    bankTransferForeignListItem.ReceiverParentAccount = UserObject_.ReceiverParentAccount;
                    bankTransferForeignListItem.ReceiverParentAccountName = UserObject_.ReceiverParentAccountName;
                    bankTransferForeignListItem.ReceiverParentAccountsID = UserObject_.ReceiverParentAccountsID;
                    bankTransferForeignListItem.ReflectInformationInEntries = UserObject_.ReflectInformationInEntries;
                    bankTransferForeignListItem.RegistrationCountryCode = UserObject_.RegistrationCountryCode;
                    bankTransferForeignListItem.ReportingValue = UserObject_.ReportingValue;
                    bankTransferForeignListItem.Status = UserObject_.Status;
                    bankTransferForeignListItem.TaxPayerCode = UserObject_.TaxPayerCode;
                    bankTransferForeignListItem.TaxPayerName = UserObject_.TaxPayerName;
                    bankTransferForeignListItem.TreasuryCode = UserObject_.TreasuryCode;

                    // Detail entries
                    DataTable DetailTable = UserObject_.GetDataTableTransactionEntries();
                    // With zero rows nothing is added to TransactionEntries, and the item is
                    // returned with only its header data.
                    if (DetailTable.Rows.Count > 0)
                    {
                        // Rows are read in table order, so the entry list keeps the order the
                        // table delivers.
                        for (int J = 0; J < DetailTable.Rows.Count; J++)
                        {
                            // A fresh object for each row, so the list never holds the same
                            // reference twice.
                            transactionEntry = new TransactionEntry();

                            // These two IDs are unboxed directly. The cell must hold a boxed int;
                            // DBNull or another numeric type throws InvalidCastException, which
                            // the catch block turns into a 400.
                            transactionEntry.OA_EntriesID = (int)DetailTable.Rows[J]["OA_EntriesID"];
                            transactionEntry.OA_TransactionsID = (int)DetailTable.Rows[J]["OA_TransactionsID"];
                            // Text columns pass through Tools.NullValue with an empty-string
                            // fallback.
                            transactionEntry.Account = Tools.NullValue(DetailTable.Rows[J]["Account"], "");
                            transactionEntry.AccountName = Tools.NullValue(DetailTable.Rows[J]["Account name"], "");
                            transactionEntry.DebitAmount = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Debit amount"], "0"));
                            transactionEntry.CreditAmount = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Credit amount"], "0"));
                            transactionEntry.Currency = Tools.NullValue(DetailTable.Rows[J]["Currency"], "");
                            transactionEntry.DebitQuantity = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Debit quantity"], "0"));
                            transactionEntry.CreditQuantity = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Credit quantity"], "0"));
                            transactionEntry.Unit = Tools.NullValue(DetailTable.Rows[J]["Unit"], "");
                            transactionEntry.CostCentre = Tools.NullValue(DetailTable.Rows[J]["Cost centre"], "");
                            transactionEntry.CostUnit = Tools.NullValue(DetailTable.Rows[J]["Cost unit"], "");
                            // The int is cast to the enum without a range check. C# accepts any
                            // integer here, so an unknown code such as 7 is kept as the number 7.
                            transactionEntry.AmountCalculationType = (OA_BusinessObject.AmountCalculationTypeENUM)Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["Amount calculation type"], "0"));
                            transactionEntry.Comment = Tools.NullValue(DetailTable.Rows[J]["Comment"], "");
                            transactionEntry.CashFlow = Tools.NullValue(DetailTable.Rows[J]["Cash flow"], "");
                            // Stored as an int, with a fallback of 0.
                            transactionEntry.Memorial = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["Memorial"], "0"));
                            transactionEntry.Rate = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Rate"], "0"));
                            transactionEntry.DebitEquivalent = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Debit equivalent"], "0"));
                            transactionEntry.CreditEquivalent = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Credit equivalent"], "0"));
                            transactionEntry.Rate2 = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Rate2"], "0"));
                            transactionEntry.DebitEquivalent2 = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Debit equivalent2"], "0"));
                            transactionEntry.CreditEquivalent2 = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Credit equivalent2"], "0"));
                            transactionEntry.StockRegisterRate = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Stock register rate"], "0"));
                            transactionEntry.DebitStock = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Debit stock"], "0"));
                            transactionEntry.CreditStock = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Credit stock"], "0"));
                            transactionEntry.DebitStockAvailable = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Debit stock available"], "0"));
                            transactionEntry.CreditStockAvailable = Convert.ToDouble(Tools.NullValue(DetailTable.Rows[J]["Credit stock available"], "0"));
                            // Flag columns fall back to the text "False".
                            // Convert.ToBoolean("False") yields false, so a missing flag reads as
                            // not set.
                            transactionEntry.IsRateFixed = Convert.ToBoolean(Tools.NullValue(DetailTable.Rows[J]["Is rate fixed"], "False"));
                            transactionEntry.InternalTurnover = Convert.ToBoolean(Tools.NullValue(DetailTable.Rows[J]["Internal turnover"], "False"));
                            transactionEntry.ActionInCaseDisbalance = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["Action in case disbalance"], "0"));
                            transactionEntry.AccountNonBalance = Convert.ToBoolean(Tools.NullValue(DetailTable.Rows[J]["Account nonbalance"], "False"));
                            // ID columns fall back to "0", so a missing reference appears to the
                            // client as ID 0.
                            transactionEntry.OA_AccountsID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["OA_AccountsID"], "0"));
                            transactionEntry.MainEntry = Convert.ToBoolean(Tools.NullValue(DetailTable.Rows[J]["Main entry"], "False"));
                            transactionEntry.MainEntryID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["MainEntryID"], "0"));
                            transactionEntry.OA_CashflowCategoriesID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["OA_CashflowCategoriesID"], "0"));
                            transactionEntry.OA_CurrenciesID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["OA_CurrenciesID"], "0"));
                            transactionEntry.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["OA_CostCentreID"], "0"));
                            transactionEntry.OA_CostUnitID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["OA_CostUnitID"], "0"));
                            transactionEntry.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["OA_StockUnitsID"], "0"));
                            transactionEntry.AccountLeaf = Convert.ToBoolean(Tools.NullValue(DetailTable.Rows[J]["Account leaf"], "False"));
                            transactionEntry.AccountClose = Convert.ToBoolean(Tools.NullValue(DetailTable.Rows[J]["Account close"], "False"));
                            transactionEntry.AccountType = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["Account type"], "0"));
                            transactionEntry.OA_DebitorCreditorID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["OA_DebitorCreditorID"], "0"));
                            transactionEntry.IsPerson = Convert.ToBoolean(Tools.NullValue(DetailTable.Rows[J]["Is person"], "False"));
                            transactionEntry.OA_ItemsID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["OA_ItemsID"], "0"));
                            transactionEntry.ItemType = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["Item type"], "0"));
                            transactionEntry.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["OA_StockUnitsIDRegisterUnit"], "0"));
                            transactionEntry.RegisterUnit = Tools.NullValue(DetailTable.Rows[J]["Register unit"], "");
                            transactionEntry.HasADoubleRegistrationUnit = Convert.ToBoolean(Tools.NullValue(DetailTable.Rows[J]["Has a double registration unit"], "False"));
                            transactionEntry.AccountCategory = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["Account category"], "0"));
                            transactionEntry.AccountWriteOffmethod = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["Account writeOff method"], "0"));
                            // The related-entry and related-transaction IDs, together with the
                            // correspondent account, link this line to other postings. They use
                            // the same 0 or empty fallbacks.
                            transactionEntry.RelatedOA_EntriesID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["Related OA_EntriesID"], "0"));
                            transactionEntry.TransferWithinCostCentreGroup = Convert.ToBoolean(Tools.NullValue(DetailTable.Rows[J]["Transfer within cost centre group"], "False"));
                            transactionEntry.OA_CostCentreGroupID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["OA_CostCentreGroupID"], "0"));
                            transactionEntry.CorrOA_AccountsID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["CorrOA_AccountsID"], "0"));
                            transactionEntry.CorrespondentAccount = Tools.NullValue(DetailTable.Rows[J]["Correspondent account"], "");
                            transactionEntry.RelatedOA_TransactionsID = Convert.ToInt32(Tools.NullValue(DetailTable.Rows[J]["Related OA_TransactionsID"], "0"));
                            transactionEntry.RelatedDocumentNumber = Tools.NullValue(DetailTable.Rows[J]["Related document number"], "");

                            // The list on the response item must already exist, since entries are
                            // appended to it without creating it here.
                            bankTransferForeignListItem.TransactionEntries.Add(transactionEntry);
                        }
                    }

                    // Success-path cleanup mirrors the not-found path: the business object first,
                    // then close and dispose of the database.
                    UserObject_.Dispose();
                    myDataBase.CloseDatabase();
                    myDataBase.Dispose();

                    // The implicit conversion to ActionResult sends a 200 with the item serialized
                    // as the body.
                    return bankTransferForeignListItem;
                }
                else
                {
                    // Login failed: no business object was created, so only the database is closed
                    // and disposed before the 400.
                    ErrorList = tools.CombineErrors(myDataBase, UserLag);
                    myDataBase.CloseDatabase();
                    myDataBase.Dispose();
                    return BadRequest(ErrorList);
                }
            }
            catch (Exception e)
            {
                // Records the exception message in myDataBase with code -1 and fixed labels, as an
                // error-type entry. This lets the next line's CombineErrors return it together
                // with any errors already collected.
                tools.AddError(myDataBase, -1, e.Message, "", "", "GetBankTransferForeignByIDController", "PostTransaction", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
                // The message added above is returned alongside the errors from the earlier steps.
                ErrorList = tools.CombineErrors(myDataBase, UserLag);
                // Runs whether the exception came from Connect, the lookup or the row conversion
                // loop.
                myDataBase.CloseDatabase();
                myDataBase.Dispose();
                return BadRequest(ErrorList);
            }
        }
    }
}
