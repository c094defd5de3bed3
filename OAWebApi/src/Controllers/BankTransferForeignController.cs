/*
 * Exposes create, update and delete of a foreign bank transfer on one route,
 * api/BankTransferForeign, with POST, PUT and DELETE told apart only by HTTP verb. Each action
 * opens its own DataBase through LogOn.Connect with the request's token and drives an
 * OA_BusinessObject.BankTransferForeign on that connection. It then closes and disposes the
 * DataBase on every exit. Create and update share one copy pattern: a null request property leaves
 * the object's value untouched, and both may rebuild accounting entries before calling Update.
 * Every failure, whether from Connect, a business call or an exception, ends in a 400 whose body
 * is the list built by Tools.CombineErrors.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using GalmeBex;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The three actions carry no route template of their own, so requests to
    /// api/BankTransferForeign are routed to an action by verb alone.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Menegerial transactions")]
    public class BankTransferForeignController : ControllerBase
    {
        private readonly ILogger<BankTransferForeignController> _logger;
        /// <summary>
        /// ASP.NET Core builds a new controller for each request and supplies this logger through
        /// dependency injection.
        /// </summary>
        public BankTransferForeignController(ILogger<BankTransferForeignController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Creates a transfer in four steps: AddNew, copying the request fields, optional entry
        /// creation, then Update. It replies 200 with the new record's ID and IDFieldName, or 400
        /// with the error list.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostBankTransferForeign(BankTransferForeignAdd bankTransferForeign)
        {
            // Every request builds its own DataBase and helper objects, so no connection or error
            // state is shared between requests or between actions.
            DataBase s; string u = "", t = "", m = ""; int i; DateTime dt; List<Error> le;
            s = new DataBase(); Tools T1 = new Tools(); LogOn LOn = new LogOn();
            try
            {
                // Connect takes the DataBase and the string by reference and may replace or fill
                // them. When it returns false nothing is created, and control drops to the shared
                // reply after the catch, which hands that same string to CombineErrors.
                if (LOn.Connect(bankTransferForeign.Token, ref s, ref m))
                {
                    OA_BusinessObject.BankTransferForeign OAO = new OA_BusinessObject.BankTransferForeign();
                    // AddNew is called on this connection before any property is copied, and
                    // Update at the end saves whatever the object holds by then.
                    OAO.AddNew(s, "", "");
                    // Each property is copied only when the request supplies it; a null leaves
                    // whatever value AddNew left in place, so a client sends only the fields it
                    // means to set.
                    if (bankTransferForeign.AdditionalInfo != null) { OAO.AdditionalInfo = bankTransferForeign.AdditionalInfo; }
                    // The cast from the nullable request value cannot throw because the null check
                    // runs first. For example, Amount 1250.5 becomes the double 1250.5, and a
                    // missing Amount is skipped.
                    if (bankTransferForeign.Amount != null) { OAO.Amount = (double)bankTransferForeign.Amount; }
                    if (bankTransferForeign.BankAccount != null) { OAO.BankAccount = bankTransferForeign.BankAccount; }
                    if (bankTransferForeign.BankAccountName != null) { OAO.BankAccountName = bankTransferForeign.BankAccountName; }
                    if (bankTransferForeign.BankAccountsID != null) { OAO.BankAccountsID = (int)bankTransferForeign.BankAccountsID; }
                    if (bankTransferForeign.BeneficiaryBankSWIFT != null) { OAO.BeneficiaryBankSWIFT = bankTransferForeign.BeneficiaryBankSWIFT; }
                    if (bankTransferForeign.City != null) { OAO.City = bankTransferForeign.City; }
                    if (bankTransferForeign.Comment != null) { OAO.Comment = bankTransferForeign.Comment; }
                    if (bankTransferForeign.CostCentreName != null) { OAO.CostCentreName = bankTransferForeign.CostCentreName; }
                    if (bankTransferForeign.CountryCode != null) { OAO.CountryCode = bankTransferForeign.CountryCode; }
                    if (bankTransferForeign.Currency != null) { OAO.Currency = bankTransferForeign.Currency; }
                    if (bankTransferForeign.CurrencyID != null) { OAO.CurrencyID = (int)bankTransferForeign.CurrencyID; }
                    if (bankTransferForeign.DebitAmountAccount != null) { OAO.DebitAmountAccount = bankTransferForeign.DebitAmountAccount; }
                    if (bankTransferForeign.DebitTransferAccount != null) { OAO.DebitTransferAccount = bankTransferForeign.DebitTransferAccount; }
                    if (bankTransferForeign.DocumentDate != null) { OAO.DocumentDate = (DateTime)bankTransferForeign.DocumentDate; }
                    // The request's DocumentNumber is stored in TransactionDocumentNumber, the one
                    // property in this list whose target name differs from its source.
                    if (bankTransferForeign.DocumentNumber != null) { OAO.TransactionDocumentNumber = bankTransferForeign.DocumentNumber; }
                    if (bankTransferForeign.IntermediateBankName != null) { OAO.IntermediateBankName = bankTransferForeign.IntermediateBankName; }
                    if (bankTransferForeign.IntermediateBankServiceType != null) { OAO.IntermediateBankServiceType = bankTransferForeign.IntermediateBankServiceType; }
                    if (bankTransferForeign.IntermediateBankSWIFT != null) { OAO.IntermediateBankSWIFT = bankTransferForeign.IntermediateBankSWIFT; }
                    if (bankTransferForeign.OA_CostCentreID != null) { OAO.OA_CostCentreID = (int)bankTransferForeign.OA_CostCentreID; }
                    if (bankTransferForeign.OA_StatusID != null) { OAO.OA_StatusID = (int)bankTransferForeign.OA_StatusID; }
                    if (bankTransferForeign.Payer != null) { OAO.Payer = bankTransferForeign.Payer; }
                    if (bankTransferForeign.PayerAddress != null) { OAO.PayerAddress = bankTransferForeign.PayerAddress; }
                    if (bankTransferForeign.PayerBankCode != null) { OAO.PayerBankCode = bankTransferForeign.PayerBankCode; }
                    if (bankTransferForeign.PayerBankID != null) { OAO.PayerBankID = (int)bankTransferForeign.PayerBankID; }
                    if (bankTransferForeign.PayerBankName != null) { OAO.PayerBankName = bankTransferForeign.PayerBankName; }
                    if (bankTransferForeign.PayerCode != null) { OAO.PayerCode = bankTransferForeign.PayerCode; }
                    if (bankTransferForeign.Receiver != null) { OAO.Receiver = bankTransferForeign.Receiver; }
                    if (bankTransferForeign.ReceiverAddress != null) { OAO.ReceiverAddress = bankTransferForeign.ReceiverAddress; }
                    if (bankTransferForeign.ReceiverBankAccount != null) { OAO.ReceiverBankAccount = bankTransferForeign.ReceiverBankAccount; }
                    if (bankTransferForeign.ReceiverBankCode != null) { OAO.ReceiverBankCode = bankTransferForeign.ReceiverBankCode; }
                    if (bankTransferForeign.ReceiverBankID != null) { OAO.ReceiverBankID = (int)bankTransferForeign.ReceiverBankID; }
                    if (bankTransferForeign.ReceiverBankName != null) { OAO.ReceiverBankName = bankTransferForeign.ReceiverBankName; }
                    if (bankTransferForeign.ReceiverID != null) { OAO.ReceiverID = (int)bankTransferForeign.ReceiverID; }
                    if (bankTransferForeign.ReceiverParentAccount != null) { OAO.ReceiverParentAccount = bankTransferForeign.ReceiverParentAccount; }
                    if (bankTransferForeign.ReceiverParentAccountName != null) { OAO.ReceiverParentAccountName = bankTransferForeign.ReceiverParentAccountName; }
                    if (bankTransferForeign.ReceiverParentAccountsID != null) { OAO.ReceiverParentAccountsID = (int)bankTransferForeign.ReceiverParentAccountsID; }
                    if (bankTransferForeign.RegistrationCountryCode != null) { OAO.RegistrationCountryCode = bankTransferForeign.RegistrationCountryCode; }
                    if (bankTransferForeign.ReportingValue != null) { OAO.ReportingValue = bankTransferForeign.ReportingValue; }
                    if (bankTransferForeign.Status != null) { OAO.Status = bankTransferForeign.Status; }
                    if (bankTransferForeign.TaxPayerCode != null) { OAO.TaxPayerCode = bankTransferForeign.TaxPayerCode; }
                    if (bankTransferForeign.TaxPayerName != null) { OAO.TaxPayerName = bankTransferForeign.TaxPayerName; }
                    if (bankTransferForeign.TreasuryCode != null) { OAO.TreasuryCode = bankTransferForeign.TreasuryCode; }
                    // Entries are built only when CreateAccountingEntries is true; null and false
                    // both skip this block and go straight to Update.
                    if (bankTransferForeign.CreateAccountingEntries != null)
                    {
                        if (bankTransferForeign.CreateAccountingEntries == true)
                        {
                            // This runs only after every request field has been copied onto the
                            // object. The table returned here is emptied first, so none of its
                            // earlier rows remain when CreateTransactionEntries runs.
                            System.Data.DataTable table2 = OAO.GetDataTableTransactionEntries();
                            table2.Clear();
                            bool ad1 = OAO.CreateTransactionEntries();
                            // If entries cannot be created the transfer is not saved: Update is
                            // never reached, and the object and DataBase are released before the
                            // 400 reply.
                            if (!ad1)
                            {
                                le = T1.CombineErrors(s, m);
                                OAO.Dispose();
                                s.CloseDatabase();
                                s.Dispose();
                                return BadRequest(le);
                            }
                        }
                    }
                    // Update is the only save in this action. When it returns false, the object is
                    // disposed and control falls through to the shared 400 reply.
                    bool updated = OAO.Update();
                    if (updated)
                    {
                        // ID and IDFieldName are read before Dispose, so the client receives the
                        // key of the record just written and the name of its key field.
                        ReturnID retimei = new ReturnID();
                        retimei.ID = OAO.ID;
                        retimei.IDFieldName = OAO.IDFieldName;
                        OAO.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(retimei);
                    }
                    // Only the business object is released here; the DataBase is closed once, on
                    // the shared path below.
                    OAO.Dispose();
                }
            }
            catch (Exception ex2)
            {
                // An exception is recorded on the DataBase with code -1 and its message, tagged
                // with the controller and action names. It then appears in the list CombineErrors
                // builds below, so it never escapes as an unhandled error.
                T1.AddError(s, -1, ex2.Message, "", "", "BankTransferForeignsController", "PostBankTransferForeign", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Shared exit for a failed Connect, a false Update or an exception. CombineErrors
            // reads the gathered errors before the DataBase is closed and disposed, and its list
            // becomes the 400 body.
            le = T1.CombineErrors(s, m);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(le);
        }

        /// <summary>
        /// Updates an existing transfer: Get loads it by OA_TransactionsID, non-null request fields
        /// overwrite the loaded values, entries are optionally rebuilt, and Update saves. When Get
        /// returns false the action replies 400 at once.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutBankTransferForeign(BankTransferForeignUpdate bankTransferForeign)
        {
            DataBase s; string u = "", t = "", m = ""; DateTime dt; List<Error> le;
            s = new DataBase(); Tools T1 = new Tools(); LogOn LOn = new LogOn();
            try
            {
                if (LOn.Connect(bankTransferForeign.Token, ref s, ref m))
                {
                    OA_BusinessObject.BankTransferForeign OAO = new OA_BusinessObject.BankTransferForeign();
                    // If Get fails the action stops before any field is touched, so no partly
                    // filled object is ever saved.
                    bool b = OAO.Get(bankTransferForeign.OA_TransactionsID, s, false);
                    if (!b)
                    {
                        le = T1.CombineErrors(s, m);
                        OAO.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return BadRequest(le);
                    }
                    // Only non-null values are copied, so this is a partial update: an omitted
                    // field keeps its loaded value, and no field can be set to null here. For
                    // example, a body with only Comment changes Comment and leaves Amount as
                    // loaded.
                    if (bankTransferForeign.AdditionalInfo != null) { OAO.AdditionalInfo = bankTransferForeign.AdditionalInfo; }
                    if (bankTransferForeign.Amount != null) { OAO.Amount = (double)bankTransferForeign.Amount; }
                    if (bankTransferForeign.BankAccount != null) { OAO.BankAccount = bankTransferForeign.BankAccount; }
                    if (bankTransferForeign.BankAccountName != null) { OAO.BankAccountName = bankTransferForeign.BankAccountName; }
                    if (bankTransferForeign.BankAccountsID != null) { OAO.BankAccountsID = (int)bankTransferForeign.BankAccountsID; }
                    if (bankTransferForeign.BeneficiaryBankSWIFT != null) { OAO.BeneficiaryBankSWIFT = bankTransferForeign.BeneficiaryBankSWIFT; }
                    if (bankTransferForeign.City != null) { OAO.City = bankTransferForeign.City; }
                    if (bankTransferForeign.Comment != null) { OAO.Comment = bankTransferForeign.Comment; }
                    if (bankTransferForeign.CostCentreName != null) { OAO.CostCentreName = bankTransferForeign.CostCentreName; }
                    if (bankTransferForeign.CountryCode != null) { OAO.CountryCode = bankTransferForeign.CountryCode; }
                    if (bankTransferForeign.Currency != null) { OAO.Currency = bankTransferForeign.Currency; }
                    if (bankTransferForeign.CurrencyID != null) { OAO.CurrencyID = (int)bankTransferForeign.CurrencyID; }
                    if (bankTransferForeign.DebitAmountAccount != null) { OAO.DebitAmountAccount = bankTransferForeign.DebitAmountAccount; }
                    if (bankTransferForeign.DebitTransferAccount != null) { OAO.DebitTransferAccount = bankTransferForeign.DebitTransferAccount; }
                    if (bankTransferForeign.DocumentDate != null) { OAO.DocumentDate = (DateTime)bankTransferForeign.DocumentDate; }
                    if (bankTransferForeign.DocumentNumber != null) { OAO.TransactionDocumentNumber = bankTransferForeign.DocumentNumber; }
                    if (bankTransferForeign.IntermediateBankName != null) { OAO.IntermediateBankName = bankTransferForeign.IntermediateBankName; }
                    if (bankTransferForeign.IntermediateBankServiceType != null) { OAO.IntermediateBankServiceType = bankTransferForeign.IntermediateBankServiceType; }
                    if (bankTransferForeign.IntermediateBankSWIFT != null) { OAO.IntermediateBankSWIFT = bankTransferForeign.IntermediateBankSWIFT; }
                    if (bankTransferForeign.OA_CostCentreID != null) { OAO.OA_CostCentreID = (int)bankTransferForeign.OA_CostCentreID; }
                    if (bankTransferForeign.OA_StatusID != null) { OAO.OA_StatusID = (int)bankTransferForeign.OA_StatusID; }
                    if (bankTransferForeign.Payer != null) { OAO.Payer = bankTransferForeign.Payer; }
                    if (bankTransferForeign.PayerAddress != null) { OAO.PayerAddress = bankTransferForeign.PayerAddress; }
                    if (bankTransferForeign.PayerBankCode != null) { OAO.PayerBankCode = bankTransferForeign.PayerBankCode; }
                    if (bankTransferForeign.PayerBankID != null) { OAO.PayerBankID = (int)bankTransferForeign.PayerBankID; }
                    if (bankTransferForeign.PayerBankName != null) { OAO.PayerBankName = bankTransferForeign.PayerBankName; }
                    if (bankTransferForeign.PayerCode != null) { OAO.PayerCode = bankTransferForeign.PayerCode; }
                    if (bankTransferForeign.Receiver != null) { OAO.Receiver = bankTransferForeign.Receiver; }
                    if (bankTransferForeign.ReceiverAddress != null) { OAO.ReceiverAddress = bankTransferForeign.ReceiverAddress; }
                    if (bankTransferForeign.ReceiverBankAccount != null) { OAO.ReceiverBankAccount = bankTransferForeign.ReceiverBankAccount; }
                    if (bankTransferForeign.ReceiverBankCode != null) { OAO.ReceiverBankCode = bankTransferForeign.ReceiverBankCode; }
                    if (bankTransferForeign.ReceiverBankID != null) { OAO.ReceiverBankID = (int)bankTransferForeign.ReceiverBankID; }
                    if (bankTransferForeign.ReceiverBankName != null) { OAO.ReceiverBankName = bankTransferForeign.ReceiverBankName; }
                    if (bankTransferForeign.ReceiverID != null) { OAO.ReceiverID = (int)bankTransferForeign.ReceiverID; }
                    if (bankTransferForeign.ReceiverParentAccount != null) { OAO.ReceiverParentAccount = bankTransferForeign.ReceiverParentAccount; }
                    if (bankTransferForeign.ReceiverParentAccountName != null) { OAO.ReceiverParentAccountName = bankTransferForeign.ReceiverParentAccountName; }
                    if (bankTransferForeign.ReceiverParentAccountsID != null) { OAO.ReceiverParentAccountsID = (int)bankTransferForeign.ReceiverParentAccountsID; }
                    if (bankTransferForeign.RegistrationCountryCode != null) { OAO.RegistrationCountryCode = bankTransferForeign.RegistrationCountryCode; }
                    if (bankTransferForeign.ReportingValue != null) { OAO.ReportingValue = bankTransferForeign.ReportingValue; }
                    if (bankTransferForeign.Status != null) { OAO.Status = bankTransferForeign.Status; }
                    if (bankTransferForeign.TaxPayerCode != null) { OAO.TaxPayerCode = bankTransferForeign.TaxPayerCode; }
                    if (bankTransferForeign.TaxPayerName != null) { OAO.TaxPayerName = bankTransferForeign.TaxPayerName; }
                    if (bankTransferForeign.TreasuryCode != null) { OAO.TreasuryCode = bankTransferForeign.TreasuryCode; }
                    if (bankTransferForeign.CreateAccountingEntries != null)
                    {
                        // With true, entries are built from the values as they stand after this
                        // request's changes. The entry table is cleared first, so none of its
                        // earlier rows remain.
                        if (bankTransferForeign.CreateAccountingEntries == true)
                        {
                            System.Data.DataTable table2 = OAO.GetDataTableTransactionEntries();
                            table2.Clear();
                            bool ad1 = OAO.CreateTransactionEntries();
                            // As in create, failed entry creation returns 400 without calling
                            // Update, so nothing from this request is written.
                            if (!ad1)
                            {
                                le = T1.CombineErrors(s, m);
                                OAO.Dispose();
                                s.CloseDatabase();
                                s.Dispose();
                                return BadRequest(le);
                            }
                        }
                    }
                    // Update writes the changed object; false falls through to the shared 400
                    // reply.
                    bool updated = OAO.Update();
                    if (updated)
                    {
                        // The reply has the same shape as create's, the record's ID and
                        // IDFieldName, so a client can handle both actions alike.
                        ReturnID retimei = new ReturnID();
                        retimei.ID = OAO.ID;
                        retimei.IDFieldName = OAO.IDFieldName;
                        OAO.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(retimei);
                    }
                    OAO.Dispose();
                }
            }
            catch (Exception ex2)
            {
                // The exception is tagged with this action's name, which keeps it distinct from
                // errors raised by create or delete.
                T1.AddError(s, -1, ex2.Message, "", "", "BankTransferForeignsController", "PutBankTransferForeign", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Same shared exit as create: errors are combined first, then the DataBase is closed
            // and disposed.
            le = T1.CombineErrors(s, m);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(le);
        }

        /// <summary>
        /// Deletes the transfer named by OA_TransactionsID. The parameter is a complex type, so
        /// under ApiController it binds from the request body even on DELETE.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteBankTransferForeign(BankTransferForeignDelete bankTransferForeign)
        {
            DataBase s; string u = "", t = "", m = ""; DateTime dt; List<Error> le;
            s = new DataBase(); Tools T1 = new Tools(); LogOn LOn = new LogOn();
            try
            {
                if (LOn.Connect(bankTransferForeign.Token, ref s, ref m))
                {
                    OA_BusinessObject.BankTransferForeign OAO = new OA_BusinessObject.BankTransferForeign();
                    // Delete receives the ID and the connection directly, with no Get beforehand.
                    // On true, the ID and IDFieldName are read from the object afterwards and
                    // returned with 200; on false, control drops to the shared 400 reply.
                    bool b = OAO.Delete(bankTransferForeign.OA_TransactionsID, s, false);
                    if (b)
                    {
                        ReturnID retimei = new ReturnID();
                        retimei.ID = OAO.ID;
                        retimei.IDFieldName = OAO.IDFieldName;
                        OAO.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(retimei);
                    }
                    OAO.Dispose();
                }
            }
            catch (Exception ex2)
            {
                // Exceptions from the delete are recorded with code -1 under this action's name.
                T1.AddError(s, -1, ex2.Message, "", "", "BankTransferForeignsController", "DeleteBankTransferForeign", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // The error list built here covers both a failed Connect and a false Delete.
            le = T1.CombineErrors(s, m);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(le);
        }
    }
}
