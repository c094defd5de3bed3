/*
 * Defines request and response shapes for banks, domestic and foreign bank transfers, and three
 * code dictionaries. Requests carry a Token plus either a record key or the record's fields. The
 * list-item classes are response shapes that add details such as DocumentalConfirm,
 * OA_TransactionTypesID, PayerID and a list of TransactionEntry rows. Each Update class repeats
 * its Add class field for field and adds the OA_BanksID or OA_TransactionsID key. Foreign
 * transfers carry SWIFT, intermediate bank, address, country, currency and debit account fields
 * that domestic transfers lack. Domestic transfers have PayerBankAccount and ReceiverCode instead.
 */
using System.ComponentModel.DataAnnotations;

namespace OAWebAPI.Models
{
    /// <summary>
    /// The constructor sets Token and Code to empty strings but leaves Name null until it is
    /// assigned.
    /// </summary>
    public class BankAdd
    {
        public string Token { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public BankAdd()
        {
            Token = "";
            Code = "";
        }
    }

    /// <summary>
    /// Only Token gets a default here, so Code and Name stay null unless the request supplies them.
    /// </summary>
    public class BankUpdate
    {
        public string Token { get; set; }

        public int OA_BanksID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public BankUpdate()
        {
            Token = "";
        }
    }

    /// <summary>
    /// This class has no constructor. Unlike the other request classes in this file, its Token
    /// therefore starts as null rather than an empty string.
    /// </summary>
    public class BankDelete
    {
        public string Token { get; set; }

        public int OA_BanksID { get; set; }
    }

    /// <summary>
    /// Response row for one bank. Code and Name start as empty strings, so they hold null only if
    /// something assigns it.
    /// </summary>
    public class BankListItem
    {
        public int OA_BanksID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }

        public BankListItem()
        {
            Code = "";
            Name = "";
        }
    }

    /// <summary>
    /// Carries only a Token and a transaction key, the same shape as BankTransferDelete.
    /// BankTransferForeign below has the identical shape for foreign transfers.
    /// </summary>
    public class BankTransfer
    {
        public string Token { get; set; }

        public int OA_TransactionsID { get; set; }

        public BankTransfer()
        {
            Token = "";
        }
    }

    public class BankTransferForeign
    {
        public string Token { get; set; }

        public int OA_TransactionsID { get; set; }

        public BankTransferForeign()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Every field besides Token is nullable, so a request can send only part of a foreign
    /// transfer. DocumentNumber is a string here, while BankTransferForeignListItem returns it as
    /// int?.
    /// </summary>
    public class BankTransferForeignAdd
    {
        public string Token { get; set; }

        public string? AdditionalInfo { get; set; }

        public double? Amount { get; set; }

        /// <summary>
        /// Several references come as both text and an id, such as BankAccount with BankAccountsID,
        /// PayerBankName with PayerBankID and ReceiverBankName with ReceiverBankID. Nothing in this
        /// class requires either one or keeps the two in agreement.
        /// </summary>
        public string? BankAccount { get; set; }

        public string? BankAccountName { get; set; }

        public int? BankAccountsID { get; set; }

        public string? BeneficiaryBankSWIFT { get; set; }

        public string? City { get; set; }

        public string? Comment { get; set; }

        public string? CostCentreName { get; set; }

        public string? CountryCode { get; set; }

        public string? Currency { get; set; }

        public int? CurrencyID { get; set; }

        public string? DebitAmountAccount { get; set; }

        public string? DebitTransferAccount { get; set; }

        public DateTime? DocumentDate { get; set; }

        public string? DocumentNumber { get; set; }

        public string? IntermediateBankName { get; set; }

        public string? IntermediateBankServiceType { get; set; }

        public string? IntermediateBankSWIFT { get; set; }

        public int? OA_CostCentreID { get; set; }

        public int? OA_StatusID { get; set; }

        public string? Payer { get; set; }

        public string? PayerAddress { get; set; }

        public string? PayerBankCode { get; set; }

        public int? PayerBankID { get; set; }

        public string? PayerBankName { get; set; }

        public string? PayerCode { get; set; }

        public string? Receiver { get; set; }

        public string? ReceiverAddress { get; set; }

        public string? ReceiverBankAccount { get; set; }

        public string? ReceiverBankCode { get; set; }

        public int? ReceiverBankID { get; set; }

        public string? ReceiverBankName { get; set; }

        public int? ReceiverID { get; set; }

        public string? ReceiverParentAccount { get; set; }

        public string? ReceiverParentAccountName { get; set; }

        public int? ReceiverParentAccountsID { get; set; }

        public string? RegistrationCountryCode { get; set; }

        public string? ReportingValue { get; set; }

        public string? Status { get; set; }

        public string? TaxPayerCode { get; set; }

        public string? TaxPayerName { get; set; }

        public string? TreasuryCode { get; set; }

        /// <summary>
        /// Nullable, so a request can leave it unset instead of sending false.
        /// </summary>
        public bool? CreateAccountingEntries { get; set; }

        public BankTransferForeignAdd()
        {
            Token = "";
        }
    }

    public class BankTransferForeignUpdate
    {
        public string Token { get; set; }

        /// <summary>
        /// Key of the foreign transfer to change. Every field after it is a copy of a
        /// BankTransferForeignAdd field.
        /// </summary>
        public int OA_TransactionsID { get; set; }

        public string? AdditionalInfo { get; set; }

        public double? Amount { get; set; }

        public string? BankAccount { get; set; }

        public string? BankAccountName { get; set; }

        public int? BankAccountsID { get; set; }

        public string? BeneficiaryBankSWIFT { get; set; }

        public string? City { get; set; }

        public string? Comment { get; set; }

        public string? CostCentreName { get; set; }

        public string? CountryCode { get; set; }

        public string? Currency { get; set; }

        public int? CurrencyID { get; set; }

        public string? DebitAmountAccount { get; set; }

        public string? DebitTransferAccount { get; set; }

        public DateTime? DocumentDate { get; set; }

        public string? DocumentNumber { get; set; }

        public string? IntermediateBankName { get; set; }

        public string? IntermediateBankServiceType { get; set; }

        public string? IntermediateBankSWIFT { get; set; }

        public int? OA_CostCentreID { get; set; }

        public int? OA_StatusID { get; set; }

        public string? Payer { get; set; }

        public string? PayerAddress { get; set; }

        public string? PayerBankCode { get; set; }

        public int? PayerBankID { get; set; }

        public string? PayerBankName { get; set; }

        public string? PayerCode { get; set; }

        public string? Receiver { get; set; }

        public string? ReceiverAddress { get; set; }

        public string? ReceiverBankAccount { get; set; }

        public string? ReceiverBankCode { get; set; }

        public int? ReceiverBankID { get; set; }

        public string? ReceiverBankName { get; set; }

        public int? ReceiverID { get; set; }

        public string? ReceiverParentAccount { get; set; }

        public string? ReceiverParentAccountName { get; set; }

        public int? ReceiverParentAccountsID { get; set; }

        public string? RegistrationCountryCode { get; set; }

        public string? ReportingValue { get; set; }

        public string? Status { get; set; }

        public string? TaxPayerCode { get; set; }

        public string? TaxPayerName { get; set; }

        public string? TreasuryCode { get; set; }

        public bool? CreateAccountingEntries { get; set; }

        public BankTransferForeignUpdate()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Same shape as BankTransferForeign and BankTransferDelete: a Token defaulted to empty plus
    /// the transaction key, which stays 0 if not supplied.
    /// </summary>
    public class BankTransferForeignDelete
    {
        public string Token { get; set; }

        public int OA_TransactionsID { get; set; }

        public BankTransferForeignDelete()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Response shape for one foreign transfer. Compared with the add request, it adds
    /// DocumentalConfirm, OA_TransactionTypesID, PayerID, ReflectInformationInEntries and
    /// TransactionEntries, and drops Token and CreateAccountingEntries.
    /// </summary>
    public class BankTransferForeignListItem
    {
        public int OA_TransactionsID { get; set; }

        public string? AdditionalInfo { get; set; }

        public double? Amount { get; set; }

        public string? BankAccount { get; set; }

        public string? BankAccountName { get; set; }

        public int? BankAccountsID { get; set; }

        public string? BeneficiaryBankSWIFT { get; set; }

        public string? City { get; set; }

        public string? Comment { get; set; }

        public string? CostCentreName { get; set; }

        public string? CountryCode { get; set; }

        public string? Currency { get; set; }

        public int? CurrencyID { get; set; }

        public string? DebitAmountAccount { get; set; }

        public string? DebitTransferAccount { get; set; }

        public bool? DocumentalConfirm { get; set; }

        public DateTime? DocumentDate { get; set; }

        /// <summary>
        /// Typed int? here, although the add and update requests send DocumentNumber as a string.
        /// </summary>
        public int? DocumentNumber { get; set; }

        public string? IntermediateBankName { get; set; }

        public string? IntermediateBankServiceType { get; set; }

        public string? IntermediateBankSWIFT { get; set; }

        public int? OA_CostCentreID { get; set; }

        public int? OA_StatusID { get; set; }

        public int? OA_TransactionTypesID { get; set; }

        public string? Payer { get; set; }

        public string? PayerAddress { get; set; }

        public string? PayerBankCode { get; set; }

        public int? PayerBankID { get; set; }

        public string? PayerBankName { get; set; }

        public string? PayerCode { get; set; }

        public int? PayerID { get; set; }

        public string? Receiver { get; set; }

        public string? ReceiverAddress { get; set; }

        public string? ReceiverBankAccount { get; set; }

        public string? ReceiverBankCode { get; set; }

        public int? ReceiverBankID { get; set; }

        public string? ReceiverBankName { get; set; }

        public int? ReceiverID { get; set; }

        public string? ReceiverParentAccount { get; set; }

        public string? ReceiverParentAccountName { get; set; }

        public int? ReceiverParentAccountsID { get; set; }

        public bool? ReflectInformationInEntries { get; set; }

        public string? RegistrationCountryCode { get; set; }

        public string? ReportingValue { get; set; }

        public string? Status { get; set; }

        public string? TaxPayerCode { get; set; }

        public string? TaxPayerName { get; set; }

        public string? TreasuryCode { get; set; }

        /// <summary>
        /// The constructor starts this as an empty list, so a transfer with no entries gives an
        /// empty list rather than null.
        /// </summary>
        public List<TransactionEntry>? TransactionEntries { get; set; }

        public BankTransferForeignListItem()
        {
            TransactionEntries = new List<TransactionEntry>();
        }

        /// <summary>
        /// Finalizer that sets TransactionEntries to null when the garbage collector finalizes the
        /// instance.
        /// </summary>
        ~BankTransferForeignListItem()
        {
            TransactionEntries = null;
        }
    }

    /// <summary>
    /// Domestic counterpart of BankTransferForeignAdd. It lacks the SWIFT, intermediate bank,
    /// address, country, currency, debit account and reporting fields, and adds PayerBankAccount
    /// and ReceiverCode. As in the foreign request, every field besides Token is nullable.
    /// </summary>
    public class BankTransferAdd
    {
        public string Token { get; set; }

        public string? AdditionalInfo { get; set; }

        public double? Amount { get; set; }

        public string? BankAccount { get; set; }

        public string? BankAccountName { get; set; }

        public int? BankAccountsID { get; set; }

        public string? Comment { get; set; }

        public string? CostCentreName { get; set; }

        public DateTime? DocumentDate { get; set; }

        public string? DocumentNumber { get; set; }

        public int? OA_CostCentreID { get; set; }

        public int? OA_StatusID { get; set; }

        public string? Payer { get; set; }

        public string? PayerBankAccount { get; set; }

        public string? PayerBankCode { get; set; }

        public int? PayerBankID { get; set; }

        public string? PayerBankName { get; set; }

        public string? PayerCode { get; set; }

        public string? Receiver { get; set; }

        public string? ReceiverBankAccount { get; set; }

        public string? ReceiverBankCode { get; set; }

        public int? ReceiverBankID { get; set; }

        public string? ReceiverBankName { get; set; }

        public string? ReceiverCode { get; set; }

        public int? ReceiverID { get; set; }

        public string? ReceiverParentAccount { get; set; }

        public string? ReceiverParentAccountName { get; set; }

        public int? ReceiverParentAccountsID { get; set; }

        public string? Status { get; set; }

        public string? TaxPayerCode { get; set; }

        public string? TaxPayerName { get; set; }

        public string? TreasuryCode { get; set; }

        public bool? CreateAccountingEntries { get; set; }

        public BankTransferAdd()
        {
            Token = "";
        }

        ~BankTransferAdd()
        {
        }
    }

    public class BankTransferUpdate
    {
        public string Token { get; set; }

        /// <summary>
        /// Key of the domestic transfer to change. The remaining fields match BankTransferAdd one
        /// for one.
        /// </summary>
        public int OA_TransactionsID { get; set; }

        public string? AdditionalInfo { get; set; }

        public double? Amount { get; set; }

        public string? BankAccount { get; set; }

        public string? BankAccountName { get; set; }

        public int? BankAccountsID { get; set; }

        public string? Comment { get; set; }

        public string? CostCentreName { get; set; }

        public DateTime? DocumentDate { get; set; }

        public string? DocumentNumber { get; set; }

        public int? OA_CostCentreID { get; set; }

        public int? OA_StatusID { get; set; }

        public string? Payer { get; set; }

        public string? PayerBankAccount { get; set; }

        public string? PayerBankCode { get; set; }

        public int? PayerBankID { get; set; }

        public string? PayerBankName { get; set; }

        public string? PayerCode { get; set; }

        public string? Receiver { get; set; }

        public string? ReceiverBankAccount { get; set; }

        public string? ReceiverBankCode { get; set; }

        public int? ReceiverBankID { get; set; }

        public string? ReceiverBankName { get; set; }

        public string? ReceiverCode { get; set; }

        public int? ReceiverID { get; set; }

        public string? ReceiverParentAccount { get; set; }

        public string? ReceiverParentAccountName { get; set; }

        public int? ReceiverParentAccountsID { get; set; }

        public string? Status { get; set; }

        public string? TaxPayerCode { get; set; }

        public string? TaxPayerName { get; set; }

        public string? TreasuryCode { get; set; }

        public bool? CreateAccountingEntries { get; set; }

        public BankTransferUpdate()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Token defaults to empty. The transaction key is non-nullable, so it is 0 when a request
    /// leaves it out.
    /// </summary>
    public class BankTransferDelete
    {
        public string Token { get; set; }

        public int OA_TransactionsID { get; set; }

        public BankTransferDelete()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Response shape for one domestic transfer. It has the same extras over its add request as
    /// BankTransferForeignListItem and initialises TransactionEntries to an empty list the same
    /// way.
    /// </summary>
    public class BankTransferListItem
    {
        public int OA_TransactionsID { get; set; }

        public string? AdditionalInfo { get; set; }

        public double? Amount { get; set; }

        public string? BankAccount { get; set; }

        public string? BankAccountName { get; set; }

        public int? BankAccountsID { get; set; }

        public string? Comment { get; set; }

        public string? CostCentreName { get; set; }

        public bool? DocumentalConfirm { get; set; }

        public DateTime? DocumentDate { get; set; }

        /// <summary>
        /// Typed int? here, while BankTransferAdd and BankTransferUpdate take DocumentNumber as a
        /// string.
        /// </summary>
        public int? DocumentNumber { get; set; }

        public int? OA_CostCentreID { get; set; }

        public int? OA_StatusID { get; set; }

        public int? OA_TransactionTypesID { get; set; }

        public string? Payer { get; set; }

        public string? PayerBankAccount { get; set; }

        public string? PayerBankCode { get; set; }

        public int? PayerBankID { get; set; }

        public string? PayerBankName { get; set; }

        public string? PayerCode { get; set; }

        public int? PayerID { get; set; }

        public string? Receiver { get; set; }

        public string? ReceiverBankAccount { get; set; }

        public string? ReceiverBankCode { get; set; }

        public int? ReceiverBankID { get; set; }

        public string? ReceiverBankName { get; set; }

        public string? ReceiverCode { get; set; }

        public int? ReceiverID { get; set; }

        public string? ReceiverParentAccount { get; set; }

        public string? ReceiverParentAccountName { get; set; }

        public int? ReceiverParentAccountsID { get; set; }

        public bool? ReflectInformationInEntries { get; set; }

        public string? Status { get; set; }

        public string? TaxPayerCode { get; set; }

        public string? TaxPayerName { get; set; }

        public string? TreasuryCode { get; set; }

        public List<TransactionEntry>? TransactionEntries { get; set; }

        public BankTransferListItem()
        {
            TransactionEntries = new List<TransactionEntry>();
        }

        /// <summary>
        /// Finalizer that sets TransactionEntries to null when the instance is finalized.
        /// </summary>
        ~BankTransferListItem()
        {
            TransactionEntries = null;
        }
    }

    /// <summary>
    /// Request shape for one tax department code. Only Token is defaulted, so Code and Name stay
    /// null unless supplied, whereas the matching list item sets both to empty strings.
    /// </summary>
    public class BankTransfersTaxDepartCode
    {
        public string Token { get; set; }

        public int OA_BankTransfersTaxDepartCodesID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public BankTransfersTaxDepartCode()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Response row for a tax department code. Code and Name start as empty strings so the row
    /// never holds null for them unless assigned.
    /// </summary>
    public class BankTransfersTaxDepartCodeListItem
    {
        public int OA_BankTransfersTaxDepartCodesID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public BankTransfersTaxDepartCodeListItem()
        {
            Code = "";
            Name = "";
        }
    }

    /// <summary>
    /// Same pattern as BankTransfersTaxDepartCode, keyed by OA_BankTransfersTransitCodesID, with
    /// only Token defaulted.
    /// </summary>
    public class BankTransfersTransitCode
    {
        public string Token { get; set; }

        public int OA_BankTransfersTransitCodesID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public BankTransfersTransitCode()
        {
            Token = "";
        }
    }

    public class BankTransfersTransitCodeListItem
    {
        public int OA_BankTransfersTransitCodesID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public BankTransfersTransitCodeListItem()
        {
            Code = "";
            Name = "";
        }
    }

    /// <summary>
    /// Treasury codes add BackTaxation, which is nullable in this request but a plain bool in
    /// BankTransferTreasuryCodeListItem.
    /// </summary>
    public class BankTransferTreasuryCode
    {
        public string Token { get; set; }

        public int OA_BankTransfersTreasuryCodesID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public bool? BackTaxation { get; set; }

        public BankTransferTreasuryCode()
        {
            Token = "";
        }
    }

    public class BankTransferTreasuryCodeListItem
    {
        public int OA_BankTransfersTreasuryCodesID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Non-nullable here, so a row that never sets it reads as false rather than null.
        /// </summary>
        public bool BackTaxation { get; set; }

        public BankTransferTreasuryCodeListItem()
        {
            Code = "";
            Name = "";
        }
    }
}
