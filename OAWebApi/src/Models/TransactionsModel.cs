/*
 * Defines the request and result shapes that the web API exchanges for accounting transactions and
 * their entries, transfer operations and their item lines, transaction types, trial balance
 * settings, turnover and trial balance filters, and the user profile. The classes hold data only:
 * their constructors set defaults, mostly an empty Token string and empty child lists, and they
 * contain no checks or calculations. Add, update and delete inputs use nullable properties, so a
 * value that was never given stays null and can be told apart from 0 or false. The list-item
 * variants use non-nullable properties.
 */
using System;
using System.Collections.Generic;
using OA_BusinessObject;

namespace OAWebAPI.Models
{
    /// <summary>
    /// One entry line inside a TransactionUpdate request. Every property is nullable, so a caller
    /// can leave any field unset and it stays null rather than becoming 0, false or an empty
    /// string.
    /// </summary>
    public class TransactionEntryUpdate
    {
        /// <summary>
        /// OA_EntriesID is the identifier of an existing entry, and DeleteRow is a separate flag on
        /// the same row. This class does not enforce how the two combine, for example a null id
        /// together with DeleteRow set to true.
        /// </summary>
        public int? OA_EntriesID { get; set; }
        public bool? DeleteRow { get; set; }

        public bool? MainEntry { get; set; }

        /// <summary>
        /// Account, Currency, CostCentre, CostUnit, Unit and CashFlow are text references, and the
        /// OA_*ID properties below hold numeric ids for the same kinds of record. This class does
        /// not check that a text value and its matching id agree.
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// The debit and credit amounts are separate nullable values, so a row can carry either
        /// one, both or neither. Nothing here requires exactly one side to be set.
        /// </summary>
        public double? DebitAmount { get; set; }
        public double? CreditAmount { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Quantities follow the same debit/credit split as the amounts and relate to Unit /
        /// OA_StockUnitsID rather than to Currency.
        /// </summary>
        public double? DebitQuantity { get; set; }
        public double? CreditQuantity { get; set; }
        public string Unit { get; set; }
        public string CostCentre { get; set; }
        public string CostUnit { get; set; }
        public int? AmountCalculationType { get; set; }
        public string Comment { get; set; }
        public string CashFlow { get; set; }
        public int? Memorial { get; set; }

        //The following properties are for foreign exchange difference accounting

        public double? Rate { get; set; }

        public bool? IsRateFixed { get; set; }

        /// <summary>
        /// DebitEquivalent and CreditEquivalent belong with Rate. Rate2 below has its own pair of
        /// equivalents, so one entry can carry two independent rate conversions at once.
        /// </summary>
        public double? DebitEquivalent { get; set; }
        public double? CreditEquivalent { get; set; }

        public double? Rate2 { get; set; }

        public double? DebitEquivalent2 { get; set; }
        public double? CreditEquivalent2 { get; set; }


        //The following properties are for stock register accounting

        public double? StockRegisterRate { get; set; }
        /// <summary>
        /// DebitStock and CreditStock go with StockRegisterRate, and like the other paired fields
        /// they are nullable and independent of each other.
        /// </summary>
        public double? DebitStock { get; set; }
        public double? CreditStock { get; set; }

        //The following property is set when we reverse turnovers between a cost centre and itself
        public bool? InternalTurnover { get; set; }

        public int? ActionInCaseDisbalance { get; set; }

        /// <summary>
        /// These numeric ids match the text fields above, from OA_AccountsID for Account to
        /// OA_StockUnitsID for Unit. RelatedOA_EntriesID points at another entry id.
        /// </summary>
        public int? OA_AccountsID { get; set; }
        public int? OA_CashflowCategoriesID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CostUnitID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public int? RelatedOA_EntriesID { get; set; }
    }

    /// <summary>
    /// Paging and filtering input for a transaction table query, keyed by a date range.
    /// </summary>
    public class TransactionGetDataTableParameters
    {
        public string Token { get; set; }
        /// <summary>
        /// The range dates are non-nullable DateTime values. If a caller never sets them they stay
        /// at default(DateTime), which is DateTime.MinValue, and not null.
        /// </summary>
        public DateTime DiapazonStartDate { get; set; }
        public DateTime DiapazonEndDate { get; set; }
        public int TopRecordsCount { get; set; }
        public string Filter { get; set; }
        public string Sort { get; set; }
        public int PageNumber { get; set; }

        /// <summary>
        /// Sets the strings to "" so that a caller who never sets them gets empty text and not
        /// null. The two zeros only restate the int defaults.
        /// </summary>
        public TransactionGetDataTableParameters()
        {
            TopRecordsCount = 0;
            Token = "";
            Filter = "";
            Sort = "";
            PageNumber = 0;
        }
    }

    /// <summary>
    /// Input for creating a transaction together with its entry lines. The header fields are
    /// nullable, while the entries use the TransactionEntryAdd type from OA_BusinessObject.
    /// </summary>
    public class TransactionAdd
    {
        public string Token { get; set; }
        public string TransactionComment { get; set; }
        public DateTime? TransactionDate { get; set; }
        public bool? TransactionDelay { get; set; }
        public bool? TransactionDocumentalConfirm { get; set; }
        public string TransactionDocumentNumber { get; set; }
        public string TransactionTypeGUID { get; set; }
        public bool? CorrectDisbalance { get; set; }
        /// <summary>
        /// The list is created in the constructor, so a new instance can have entries added
        /// straight away. A later assignment through the public setter can still replace it with
        /// null.
        /// </summary>
        public List<TransactionEntryAdd> TransactionEntries { get; set; }


        /// <summary>
        /// Only Token and the entry list get defaults. TransactionComment,
        /// TransactionDocumentNumber and TransactionTypeGUID stay null until set.
        /// </summary>
        public TransactionAdd()
        {
            Token = "";
            TransactionEntries = new List<TransactionEntryAdd>();
        }

        ~TransactionAdd()
        {
            TransactionEntries = null;
        }
    }
    /// <summary>
    /// Input for changing an existing transaction, with the same header fields as TransactionAdd
    /// plus the target id, a ClearEntries flag and entry lines of type TransactionEntryUpdate.
    /// </summary>
    public class TransactionUpdate
    {
        public string Token { get; set; }
        /// <summary>
        /// OA_TransactionsID is a non-nullable int. If a caller omits it the value is 0, which
        /// cannot be told apart from an explicit 0.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        public string TransactionComment { get; set; }
        public DateTime? TransactionDate { get; set; }
        public bool? TransactionDelay { get; set; }
        public bool? TransactionDocumentalConfirm { get; set; }
        public string TransactionDocumentNumber { get; set; }
        public string TransactionTypeGUID { get; set; }
        /// <summary>
        /// ClearEntries and the TransactionEntries list travel together. This class does not decide
        /// how they interact, for example a true ClearEntries with a non-empty list.
        /// </summary>
        public bool? ClearEntries { get; set; }
        public bool? CorrectDisbalance { get; set; }
        public List<TransactionEntryUpdate> TransactionEntries { get; set; }


        public TransactionUpdate()
        {
            Token = "";
            TransactionEntries = new List<TransactionEntryUpdate>();
        }

        ~TransactionUpdate()
        {
            TransactionEntries = null;
        }
    }

    /// <summary>
    /// Input for removing one transaction by its id. As with TransactionUpdate, the id is a
    /// non-nullable int and defaults to 0.
    /// </summary>
    public class TransactionDelete
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }

        public TransactionDelete()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Has the same fields as TransactionAdd plus Function, LastUpdateEntryFieldName and
    /// EntryIndex, which lets a request send a whole draft transaction along with extra context
    /// strings and an optional entry position.
    /// </summary>
    public class GetTransactionDataInput
    {
        public string Token { get; set; }
        public string TransactionComment { get; set; }
        public DateTime? TransactionDate { get; set; }
        public bool? TransactionDelay { get; set; }
        public bool? TransactionDocumentalConfirm { get; set; }
        public string TransactionDocumentNumber { get; set; }
        public string TransactionTypeGUID { get; set; }
        public bool? CorrectDisbalance { get; set; }
        public List<TransactionEntryAdd> TransactionEntries { get; set; }
        /// <summary>
        /// Function and LastUpdateEntryFieldName are free strings with no defaults, so they stay
        /// null unless the caller sets them.
        /// </summary>
        public string Function { get; set; }
        public string LastUpdateEntryFieldName { get; set; }
        /// <summary>
        /// EntryIndex is nullable, and nothing here checks it against the bounds of
        /// TransactionEntries, so a value of 0 with an empty list is accepted by this type.
        /// </summary>
        public int? EntryIndex { get; set; }


        public GetTransactionDataInput()
        {
            Token = "";
            TransactionEntries = new List<TransactionEntryAdd>();
        }

        ~GetTransactionDataInput()
        {
            TransactionEntries = null;
        }
    }

    /// <summary>
    /// Input that attaches a list of RelatedTransaction values to one transaction id. It has the
    /// same shape as TransactionLinkListItem but adds a Token.
    /// </summary>
    public class TransactionLink
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
        public List<RelatedTransaction> RelatedTransactions { get; set; }


        public TransactionLink()
        {
            Token = "";
            RelatedTransactions = new List<RelatedTransaction>();
        }

        ~TransactionLink()
        {
            RelatedTransactions = null;
        }
    }

    /// <summary>
    /// Result row pairing a transaction id with its related transactions. It has no Token field.
    /// </summary>
    public class TransactionLinkListItem
    {
        public int OA_TransactionsID { get; set; }
        public List<RelatedTransaction> RelatedTransactions { get; set; }

        public TransactionLinkListItem()
        {
            RelatedTransactions = new List<RelatedTransaction>();
        }

        ~TransactionLinkListItem()
        {
            RelatedTransactions = null;
        }
    }

    /// <summary>
    /// Result row for one transaction. Unlike the input classes, its flags and numbers are
    /// non-nullable, so every row carries concrete values, with false or 0 where no value was
    /// assigned.
    /// </summary>
    public class TransactionListItem
    {
        public int OA_TransactionsID { get; set; }
        /// <summary>
        /// Amount and OA_CurrenciesID are plain values, and the AutoFillAmountAndOA_CurrenciesID
        /// flag sits beside them. HasEntries is stored separately and is not worked out from
        /// TransactionEntries.
        /// </summary>
        public double Amount { get; set; }
        public bool AutoFillAmountAndOA_CurrenciesID { get; set; }
        public bool HasEntries { get; set; }
        public int OA_CurrenciesID { get; set; }
        public string TransactionComment { get; set; }
        public DateTime TransactionDate { get; set; }
        public bool TransactionDelay { get; set; }
        public bool TransactionDocumentalConfirm { get; set; }
        public string TransactionDocumentNumber { get; set; }
        public string TransactionType { get; set; }
        public string TransactionTypeGUID { get; set; }
        public List<TransactionEntry> TransactionEntries
        { get; set; }

        public TransactionListItem()
        {
            TransactionComment = "";
            // Each new row starts with the local clock time at the moment it is constructed. Code
            // that fills the row is expected to overwrite this, otherwise the row shows when the
            // object was built.
            TransactionDate = DateTime.Now;
            TransactionDocumentNumber = "";
            TransactionType = "";
            TransactionTypeGUID = "";
            TransactionEntries = new List<TransactionEntry>();
        }

        ~TransactionListItem()
        {
            TransactionEntries = null;
        }
    }

    /// <summary>
    /// Input that ties one transaction to a tax document, given by both an id and a number.
    /// TransactionSetVAT and TransactionSetWaybill below follow the same four-field pattern.
    /// </summary>
    public class TransactionSetTaxDocument
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
        /// <summary>
        /// The document id is a non-nullable int and defaults to 0, while the number string
        /// defaults to "".
        /// </summary>
        public int RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }


        public TransactionSetTaxDocument()
        {
            Token = "";
            RS_TaxDocument_Number = "";
        }
    }

    /// <summary>
    /// Same shape as TransactionSetTaxDocument, holding a VAT record id and number instead.
    /// </summary>
    public class TransactionSetVAT
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
        public int RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }


        public TransactionSetVAT ()
        {
            Token = "";
            RS_VAT_Number = "";
        }
    }

    /// <summary>
    /// Same shape as TransactionSetTaxDocument, holding a waybill id and number instead.
    /// </summary>
    public class TransactionSetWaybill
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
        public int RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }


        public TransactionSetWaybill()
        {
            Token = "";
            RS_Waybill_Number = "";
        }
    }

    /// <summary>
    /// Input for creating a transaction type. Only Token gets a default, so Comment, GUID and Name
    /// stay null unless supplied.
    /// </summary>
    public class TransactionTypeAdd
    {
        public string Token { get; set; }
        public string Comment { get; set; }
        public bool? ContainsManagerialInformation { get; set; }
        public string GUID { get; set; }
        public string Name { get; set; }

        public TransactionTypeAdd()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Input for changing a transaction type. The target OA_TransactionTypesID is nullable here,
    /// unlike the non-nullable transaction ids in the transaction update classes.
    /// </summary>
    public class TransactionTypeUpdate
    {
        public string Token { get; set; }
        public int? OA_TransactionTypesID { get; set; }
        public string Comment { get; set; }
        public bool? ContainsManagerialInformation { get; set; }
        public string GUID { get; set; }
        public string Name { get; set; }


        public TransactionTypeUpdate()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Result row for a transaction type. GUID and Name default to "" but Comment does not, so
    /// Comment can still be null in a returned row.
    /// </summary>
    public class TransactionTypesListItem
    {
        public int OA_TransactionTypesID { get; set; }
        public string Comment { get; set; }
        public bool ContainsManagerialInformation { get; set; }
        public string GUID { get; set; }
        public string Name { get; set; }

        public TransactionTypesListItem()
        {
            GUID = "";
            Name = "";
        }
    }

    /// <summary>
    /// Full record of a transfer operation, with document data, source and target cost centres by
    /// text and id, status, price type, linked tax document and waybill, and its item lines.
    /// </summary>
    public class TransferOperation
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
        public double? Amount { get; set; }
        public string CostCentreFrom { get; set; }
        public string CostCentreTo { get; set; }
        public bool? DocumentalConfirm { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// DocumentNumber is an int? here and in TransferOperationListItem, but a string in the
        /// three TransferOperationInput classes, so moving a value between them needs a conversion.
        /// </summary>
        public int? DocumentNumber { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_StatusID { get; set; }
        public int? OA_TransactionTypesID { get; set; }
        //ReflectInformationInEntries Property is used when not ins stock suit without a document.
        //The user wants to register additional managerial information  and to relect this information imediatly in entries - to reflect the turnovers in the register for Dt 60X and Ct 70X, so that users see them imediatly in the register.
        public bool? ReflectInformationInEntries { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public int? SalePriceChangingLastReason { get; set; }
        public string SalePriceType { get; set; }
        public string Status { get; set; }
        public int? ToOA_CostCentreID { get; set; }
        /// <summary>
        /// Holds TransferOperationItem rows, the read shape that carries ids such as
        /// OA_ManagerialEntriesID and OA_EntriesID.
        /// </summary>
        public List<TransferOperationItem> TransferOperationItems { get; set; }


        public TransferOperation()
        {
            Token = "";
            TransferOperationItems = new List<TransferOperationItem>();
        }

        ~TransferOperation()
        {
            TransferOperationItems = null;
        }
    }

    /// <summary>
    /// Transfer operation input that includes the target OA_TransactionsID and uses full
    /// TransferOperationItem rows. It has no Amount, DocumentalConfirm, OA_TransactionTypesID or
    /// ReflectInformationInEntries fields.
    /// </summary>
    public class TransferOperationInput
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
        public string CostCentreFrom { get; set; }
        public string CostCentreTo { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// Here DocumentNumber is text rather than the int? used by TransferOperation.
        /// </summary>
        public string DocumentNumber { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_StatusID { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string SalePriceType { get; set; }
        public string Status { get; set; }
        public int? ToOA_CostCentreID { get; set; }
        public List<TransferOperationItem> TransferOperationItems { get; set; }


        public TransferOperationInput()
        {
            Token = "";
            TransferOperationItems = new List<TransferOperationItem>();
        }

        ~TransferOperationInput()
        {
            TransferOperationItems = null;
        }
    }

    /// <summary>
    /// Input for creating a transfer operation. It has no transaction id, and its lines use
    /// TransferOperationItemAdd, which has no entry ids.
    /// </summary>
    public class TransferOperationInputAdd
    {
        public string Token { get; set; }
        public string CostCentreFrom { get; set; }
        public string CostCentreTo { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_StatusID { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string SalePriceType { get; set; }
        public string Status { get; set; }
        public int? ToOA_CostCentreID { get; set; }
        /// <summary>
        /// CreateAccountingEntries is nullable, so a request can leave it unset (null), which is
        /// different from an explicit false.
        /// </summary>
        public bool? CreateAccountingEntries { get; set; }
        public List<TransferOperationItemAdd> TransferOperationItems { get; set; }


        public TransferOperationInputAdd()
        {
            Token = "";
            TransferOperationItems = new List<TransferOperationItemAdd>();
        }

        ~TransferOperationInputAdd()
        {
            TransferOperationItems = null;
        }
    }

    /// <summary>
    /// Input for changing a transfer operation. It adds the target id, CreateAccountingEntries and
    /// ClearItems, and its lines are TransferOperationItemUpdate rows that can carry DeleteRow.
    /// </summary>
    public class TransferOperationInputUpdate
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
        public string CostCentreFrom { get; set; }
        public string CostCentreTo { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_StatusID { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string SalePriceType { get; set; }
        public string Status { get; set; }
        public int? ToOA_CostCentreID { get; set; }
        public bool? CreateAccountingEntries { get; set; }
        /// <summary>
        /// ClearItems sits alongside the item list in the same way ClearEntries does in
        /// TransactionUpdate. How the two combine is decided by whatever processes the request.
        /// </summary>
        public bool? ClearItems { get; set; }
        public List<TransferOperationItemUpdate> TransferOperationItems { get; set; }


        public TransferOperationInputUpdate()
        {
            Token = "";
            TransferOperationItems = new List<TransferOperationItemUpdate>();
        }

        ~TransferOperationInputUpdate()
        {
            TransferOperationItems = null;
        }
    }

    /// <summary>
    /// Delete input with no constructor, so Token stays null rather than "" unless it is set,
    /// unlike most other Token-bearing classes here.
    /// </summary>
    public class TransferOperationInputDelete
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
    }

    /// <summary>
    /// One item line of a transfer operation as read back. It carries the managerial entry id, the
    /// owning transaction, the item, quantity, price and amount, per-line cost centres and
    /// accounts, RS item data and register-unit data.
    /// </summary>
    public class TransferOperationItem
    {
        /// <summary>
        /// OA_ManagerialEntriesID is a non-nullable int and defaults to 0, while the other ids on
        /// the line are nullable.
        /// </summary>
        public int OA_ManagerialEntriesID { get; set; }
        public int? OA_TransactionsID { get; set; }
        public string Code { get; set; }
        public string Item { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        /// <summary>
        /// Each line has its own source and target cost centre, as text and as an id, separate from
        /// the ones on the parent operation. This class does not check that they match.
        /// </summary>
        public string CostCentreFrom { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string CostCentreTo { get; set; }
        public int? ToOA_CostCentreID { get; set; }
        /// <summary>
        /// QuantityInRegisterUnit is stored separately from Quantity and goes with RegisterUnit /
        /// OA_StockUnitsIDRegisterUnit further down. It is not calculated from Quantity here.
        /// </summary>
        public double? QuantityInRegisterUnit { get; set; }
        public int? OA_EntriesID { get; set; }
        public string RegisterParentAccount { get; set; }
        public int? OA_AccountsID { get; set; }
        public string ParentAccountForDestinationItem { get; set; }
        public int? OA_AccountsIDTo { get; set; }
        /// <summary>
        /// The RSItem fields hold a second set of item code, name, unit and VAT type next to Code /
        /// Item / Unit.
        /// </summary>
        public string RSItemCode { get; set; }
        public string RSItemName { get; set; }
        public string RSItemUnit { get; set; }
        public int? ErrorPointer { get; set; }
        public int? RSItemVATType { get; set; }
        public bool? HasADoubleRegistrationUnit { get; set; }

        //This property is read from tables OA_Items and RS_Items. It is necessary when adding a transfer operation in order to decide whether to insert in RS_RegisterRecords or OA_StockRegister
        public int? ItemType { get; set; }

        public int? ItemVATType { get; set; }  //This property is read from tables OA_Items and RS_Item. It is necessary when adding a transfer operation in order to decide whether to insert a VAT line in OA_VAT or leave the NVAT of the item. It isused when we invoice from a comitent
        public string RegisterUnit { get; set; }
        public int? OA_StockUnitsIDRegisterUnit { get; set; }
        /// <summary>
        /// SequenceNumber is nullable, so ordering by it has to deal with lines where it is
        /// missing.
        /// </summary>
        public int? SequenceNumber { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// Item line for adding a transfer operation. It has the line fields of TransferOperationItem
    /// minus every stored id (managerial entry, transaction, entry) and minus the read-only data
    /// such as ItemType and ErrorPointer.
    /// </summary>
    public class TransferOperationItemAdd
    {
        public string Code { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public string CostCentreFrom { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string CostCentreTo { get; set; }
        public int? ToOA_CostCentreID { get; set; }
        public double? QuantityInRegisterUnit { get; set; }
        public string RegisterParentAccount { get; set; }
        public int? OA_AccountsID { get; set; }
        public string ParentAccountForDestinationItem { get; set; }
        public int? OA_AccountsIDTo { get; set; }
        public string RSItemCode { get; set; }
        public string RSItemName { get; set; }
        public string RSItemUnit { get; set; }
        public int? RSItemVATType { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// Item line for updating a transfer operation. It has the same fields as
    /// TransferOperationItemAdd plus the managerial entry id to target and a DeleteRow flag.
    /// </summary>
    public class TransferOperationItemUpdate
    {
        public int OA_ManagerialEntriesID { get; set; }
        /// <summary>
        /// DeleteRow is nullable, and this class gives no meaning to a null value. Because
        /// OA_ManagerialEntriesID is non-nullable, a row whose id is missing arrives with id 0.
        /// </summary>
        public bool? DeleteRow { get; set; }
        public string Code { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public string CostCentreFrom { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string CostCentreTo { get; set; }
        public int? ToOA_CostCentreID { get; set; }
        public double? QuantityInRegisterUnit { get; set; }
        public string RegisterParentAccount { get; set; }
        public int? OA_AccountsID { get; set; }
        public string ParentAccountForDestinationItem { get; set; }
        public int? OA_AccountsIDTo { get; set; }
        public string RSItemCode { get; set; }
        public string RSItemName { get; set; }
        public string RSItemUnit { get; set; }
        public int? RSItemVATType { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// Result row for a transfer operation. It has the same fields as TransferOperation except
    /// Token, and it starts with an empty item list.
    /// </summary>
    public class TransferOperationListItem
    {
        public int OA_TransactionsID { get; set; }
        public double? Amount { get; set; }
        public string CostCentreFrom { get; set; }
        public string CostCentreTo { get; set; }
        public bool? DocumentalConfirm { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public int? DocumentNumber { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_StatusID { get; set; }
        public int? OA_TransactionTypesID { get; set; }

        //ReflectInformationInEntries Property is used when not ins stock suit without a document.
        //The user wants to register additional managerial information  and to relect this information imediatly in entries - to reflect the turnovers in the register for Dt 60X and Ct 70X, so that users see them imediatly in the register.
        public bool? ReflectInformationInEntries { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public int? SalePriceChangingLastReason { get; set; }
        public string SalePriceType { get; set; }
        public string Status { get; set; }
        public int? ToOA_CostCentreID { get; set; }
        public List<TransferOperationItem> TransferOperationItems
        {get;set; }

        public TransferOperationListItem()
        {
            TransferOperationItems = new List<TransferOperationItem>();
        }

        ~TransferOperationListItem()
        {
            TransferOperationItems = null;
        }
    }

    /// <summary>
    /// Input for one trial balance relation between a main account and a corresponding account,
    /// with a DebitCredit marker.
    /// </summary>
    public class TrialBalanceAccountsRelations
    {
        public string Token { get; set; }
        public int OA_TrialBalanceAccountsRelationsID { get; set; }
        public int? CorrAccountID { get; set; }
        /// <summary>
        /// DebitCredit is a nullable byte here but a plain byte in the list item, so a missing
        /// value becomes 0 once it is copied into a list item.
        /// </summary>
        public byte? DebitCredit { get; set; }
        public int? MainAccountID { get; set; }


        public TrialBalanceAccountsRelations()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Result row for a relation, with non-nullable ids and marker.
    /// </summary>
    public class TrialBalanceAccountsRelationsListItem
    {
        public int OA_TrialBalanceAccountsRelationsID { get; set; }
        public int CorrAccountID { get; set; }
        public byte DebitCredit { get; set; }
        public int MainAccountID { get; set; }
    }

    /// <summary>
    /// Input for a trial balance active-account line. It has the same shape as
    /// TrialBalancePassiveAccounts, and both are keyed by OA_TrialBalanceAccountsID.
    /// </summary>
    public class TrialBalanceActiveAccounts
    {
        public string Token { get; set; }
        public int OA_TrialBalanceAccountsID { get; set; }
        public string Comment1 { get; set; }
        public string Comment2 { get; set; }
        public int? OA_AccountsID { get; set; }
        public int? SequenceNumber { get; set; }


        public TrialBalanceActiveAccounts()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Result row for an active-account line. The two comments default to "" so that a row never
    /// returns them as null.
    /// </summary>
    public class TrialBalanceActiveAccountsListItem
    {
        public int OA_TrialBalanceAccountsID { get; set; }
        public string Comment1 { get; set; }
        public string Comment2 { get; set; }
        public int OA_AccountsID { get; set; }
        public int SequenceNumber { get; set; }

        public TrialBalanceActiveAccountsListItem()
        {
            Comment1 = "";
            Comment2 = "";
        }
    }

    /// <summary>
    /// Input for a trial balance category that holds two account ids and a note.
    /// </summary>
    public class TrialBalanceCategories
    {
        public string Token { get; set; }
        public int OA_TrialBalanceCategoriesID { get; set; }
        public int? AccountsID1 { get; set; }
        public int? AccountsID2 { get; set; }
        public string Note { get; set; }


        public TrialBalanceCategories()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Result row for a category, with non-nullable account ids and the note defaulting to "".
    /// </summary>
    public class TrialBalanceCategoriesListItem
    {
        public int OA_TrialBalanceCategoriesID { get; set; }
        public int AccountsID1 { get; set; }
        public int AccountsID2 { get; set; }
        public string Note { get; set; }

        public TrialBalanceCategoriesListItem()
        {
            Note = "";
        }
    }

    /// <summary>
    /// Filter for a trial balance listing. It takes one nullable Date, unlike TurnoverListFilter,
    /// which takes a start and end date.
    /// </summary>
    public class TrialBalanceListFilter
    {
        public string Token { get; set; }
        public string CurrenciesIDs { get; set; }
        public string CostCentreIDs { get; set; }
        public string CostUnitIDs { get; set; }
        /// <summary>
        /// Date is nullable, so a missing date reaches the consumer as null rather than as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? Date { get; set; }
        public bool? ShowZeroResults { get; set; }
        public int TopRecordsCount { get; set; }
        public int PageNumber { get; set; }
        public TrialBalanceListFilter()
        {
            Token = "";
            TopRecordsCount = 0;
            PageNumber = 0;
        }
    }

    /// <summary>
    /// Input for a trial balance passive-account line, with the same fields as
    /// TrialBalanceActiveAccounts.
    /// </summary>
    public class TrialBalancePassiveAccounts
    {
        public string Token { get; set; }
        public int OA_TrialBalanceAccountsID { get; set; }
        public string Comment1 { get; set; }
        public string Comment2 { get; set; }
        public int? OA_AccountsID { get; set; }
        public int? SequenceNumber { get; set; }


        public TrialBalancePassiveAccounts()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Result row for a passive-account line. As in the active variant, its comments default to "".
    /// </summary>
    public class TrialBalancePassiveAccountsListItem
    {
        public int OA_TrialBalanceAccountsID { get; set; }
        public string Comment1 { get; set; }
        public string Comment2 { get; set; }
        public int OA_AccountsID { get; set; }
        public int SequenceNumber { get; set; }

        public TrialBalancePassiveAccountsListItem()
        {
            Comment1 = "";
            Comment2 = "";
        }
    }

    /// <summary>
    /// Filter for turnover listings: currency, cost centre and cost unit id strings, an optional
    /// date range, flags for zero results and internal turnovers, and paging with Filter and Sort
    /// text.
    /// </summary>
    public class TurnoverListFilter
    {
        public string Token { get; set; }
        public string CurrenciesIDs { get; set; }   //Curently a string delimited by commas in OneTouch, but can be a list in the future
        public string CostCentreIDs { get; set; }   //Curently a string delimited by commas in OneTouch, but can be a list in the future
        public string CostUnitIDs { get; set; }     //Curently a string delimited by commas in OneTouch, but can be a list in the future
        /// <summary>
        /// Both ends of the range are nullable, so either one can be left open. This class does not
        /// check that the start comes before the end.
        /// </summary>
        public DateTime? DiapazonStartDate { get; set; }
        public DateTime? DiapazonEndDate { get; set; }
        public bool? ShowZeroResults { get; set; }
        public bool? IncludeInternalTurns { get; set; }
        public int TopRecordsCount { get; set; }
        public string Filter { get; set; }
        public string Sort { get; set; }
        public int PageNumber { get; set; }

        public TurnoverListFilter()
        {
            Token = "";
            Filter = "";
            Sort = "";
            TopRecordsCount = 0;
            PageNumber = 0;
        }
    }

    /// <summary>
    /// Request that carries only a Token. Its constructor is empty, so Token stays null unless the
    /// caller sets it.
    /// </summary>
    public class UserProfileGet
    {
        public string Token { get; set; }

        public UserProfileGet()
        {
        }
    }

    /// <summary>
    /// Company-style profile data: names, code, address, city and country by text and id, the two
    /// person fields, zip, and a VAT type. Like UserProfileGet, its constructor leaves Token null.
    /// </summary>
    public class UserProfile
    {
        public string Token { get; set; }
        public string Address { get; set; }
        public string CityName { get; set; }
        public string Code { get; set; }
        public string CountryName { get; set; }
        public string FirstPerson { get; set; }
        public string Name { get; set; }
        public int? OA_CityID { get; set; }
        public int? OA_CountryID { get; set; }
        public string SecondPerson { get; set; }
        /// <summary>
        /// VATType is a nullable VATTypeENUM from OA_BusinessObject, so a profile with no VAT type
        /// set carries null rather than the enum's zero value.
        /// </summary>
        public VATTypeENUM? VATType { get; set; }
        public string Zip { get; set; }
        public UserProfile()
        {
        }
    }
}
