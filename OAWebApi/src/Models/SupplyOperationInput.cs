/*
 * Request bodies for supply operations, one class per action: a full-edit shape, an add shape, an
 * update shape and a delete shape. Each class carries a Token string beside the operation data.
 * The three body shapes default Token to an empty string and start with an empty line-item list,
 * so a freshly built object has no null list until a setter replaces it. Most header fields are
 * shared across the shapes. The item list type changes with the action: SupplyOperationItem for
 * full edit, SupplyOperationItemAdd for add and SupplyOperationItemUpdate for update.
 */
namespace OAWebAPI.Models
{
    /// <summary>
    /// Full-edit shape. Unlike the add and update shapes it also carries Supplier, SupplierID and
    /// OA_TransactionTypesID. Its items use SupplyOperationItem, which includes fields such as
    /// ErrorPointer and SequenceNumber that the other row types lack.
    /// </summary>
    public class SupplyOperationInput
    {
        //  class for fullEdit supply opeation

        public SupplyOperationInput()
        {
            // Token and the item list get defaults here, so a caller that never sets them sees an
            // empty string and an empty list rather than null.
            this.Token = "";
            this.SupplyOperationItems = new List<SupplyOperationItem>();
        }

        ~SupplyOperationInput()
        {

            this.SupplyOperationItems = null;
        }
        public string Token { get; set; }
        /// <summary>
        /// This is a plain int, so unlike the nullable fields below it cannot signal absence: an
        /// omitted value reads as 0.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        /// <summary>
        /// From here on, most references come in pairs: a text form such as BuyerCode,
        /// CostCentreName or Currency, and a numeric ID form such as BuyerID, OA_CostCentreID or
        /// OA_CurrenciesID. Both forms are nullable, so either or both may be missing.
        /// </summary>
        public string? BuyerCode { get; set; }
        public int? BuyerID { get; set; }
        public string? CostCentreName { get; set; }
        public string? Currency { get; set; }
        public string? DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// DocumentNumber is text in the input shapes but int? in SupplyOperationListItem, so
        /// converting input text into the list field can fail for non-numeric text.
        /// </summary>
        public string? DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string? ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string? ExpenseAccountForFreeSupply { get; set; }
        public string? ExpenseForWriteOffAccount { get; set; }
        public string? IncomesAccountForSupply { get; set; }
        public string? IncomesAccountForUntaxed { get; set; }
        public string? IncomesAccountForZeroVAT { get; set; }
        /// <summary>
        /// A nullable bool has three states: true, false and not supplied.
        /// </summary>
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public int? OA_ExpenseAccountForFreeSupplyID { get; set; }
        public int? OA_ExpenseForWriteOffAccountsID { get; set; }
        public int? OA_IncomesAccountForSupplyID { get; set; }
        public int? OA_IncomesAccountForUntaxedID { get; set; }
        public int? OA_IncomesAccountForZeroVATID { get; set; }
        public int? OA_ParentForBuyerAccountsID { get; set; }
        public int? OA_PayableExciseAccountsID { get; set; }
        public int? OA_PayableVATAccountsID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_StatusID { get; set; }
        public int? OA_TransactionTypesID { get; set; }
        public string? ParentForBuyerAccount { get; set; }
        public string? PayableExciseAccount { get; set; }
        public string? PayableVATAccount { get; set; }
        /// <summary>
        /// Rate is nullable, so a missing rate (null) stays distinct from a rate of 0.
        /// </summary>
        public double? Rate { get; set; }
        public string? ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        public string? ReceiverCode { get; set; }
        public int? ReceiverID { get; set; }
        /// <summary>
        /// Each RS_ document reference, for the tax document, VAT and waybill, is an ID paired with
        /// a number string, and each half may be absent on its own.
        /// </summary>
        public int? RS_TaxDocument_ID { get; set; }
        public string? RS_TaxDocument_Number { get; set; }
        public int? RS_VAT_ID { get; set; }
        public string? RS_VAT_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string? RS_Waybill_Number { get; set; }
        public string? SalePriceType { get; set; }
        public string? Status { get; set; }
        public string? Supplier { get; set; }
        public string? SupplierAddress { get; set; }
        public int? SupplierAddressesID { get; set; }
        public int? SupplierID { get; set; }

        /// <summary>
        /// The constructor's empty list is only a default; assigning null through this setter
        /// replaces it.
        /// </summary>
        public List<SupplyOperationItem> SupplyOperationItems { get; set; }

    }

    /// <summary>
    /// Add shape: it has no OA_TransactionsID, so nothing in it identifies an existing transaction.
    /// It lacks Supplier, SupplierID and OA_TransactionTypesID, and it adds
    /// CreateAccountingEntries.
    /// </summary>
    public class SupplyOperationInputAdd
    {
        // class to add a new supply operation

        public SupplyOperationInputAdd()
        {
            this.Token = "";
            this.SupplyOperationItems = new List<SupplyOperationItemAdd>();
        }

        ~SupplyOperationInputAdd()
        {

            this.SupplyOperationItems = null;
        }
        public string Token { get; set; }
        public string? BuyerCode { get; set; }
        public int? BuyerID { get; set; }
        public string? CostCentreName { get; set; }
        public string? Currency { get; set; }
        public string? DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string? DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string? ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string? ExpenseAccountForFreeSupply { get; set; }
        public string? ExpenseForWriteOffAccount { get; set; }
        public string? IncomesAccountForSupply { get; set; }
        public string? IncomesAccountForUntaxed { get; set; }
        public string? IncomesAccountForZeroVAT { get; set; }
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public int? OA_ExpenseAccountForFreeSupplyID { get; set; }
        public int? OA_ExpenseForWriteOffAccountsID { get; set; }
        public int? OA_IncomesAccountForSupplyID { get; set; }
        public int? OA_IncomesAccountForUntaxedID { get; set; }
        public int? OA_IncomesAccountForZeroVATID { get; set; }
        public int? OA_ParentForBuyerAccountsID { get; set; }
        public int? OA_PayableExciseAccountsID { get; set; }
        public int? OA_PayableVATAccountsID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_StatusID { get; set; }
        public string? ParentForBuyerAccount { get; set; }
        public string? PayableExciseAccount { get; set; }
        public string? PayableVATAccount { get; set; }
        public double? Rate { get; set; }
        public string? ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        public string? ReceiverCode { get; set; }
        public int? ReceiverID { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string? RS_TaxDocument_Number { get; set; }
        public int? RS_VAT_ID { get; set; }
        public string? RS_VAT_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string? RS_Waybill_Number { get; set; }
        public string? SalePriceType { get; set; }
        public string? Status { get; set; }
        public string? SupplierAddress { get; set; }
        public int? SupplierAddressesID { get; set; }
        /// <summary>
        /// Nullable, so a body can leave it out entirely; this shape applies no default of its own.
        /// </summary>
        public bool? CreateAccountingEntries { get; set; }

        /// <summary>
        /// Items use SupplyOperationItemAdd, which has no row ID, so each element describes a new
        /// row.
        /// </summary>
        public List<SupplyOperationItemAdd> SupplyOperationItems { get; set; }

    }
    /// <summary>
    /// Update shape: the add fields plus OA_TransactionsID, which picks the transaction, and
    /// ClearItems. Its items are SupplyOperationItemUpdate rows, which can point at an existing row
    /// and flag it with DeleteRow.
    /// </summary>
    public class SupplyOperationInputUpdate
    {
        // class to edit a supply operation

        public SupplyOperationInputUpdate()
        {
            this.Token = "";
            this.SupplyOperationItems = new List<SupplyOperationItemUpdate>();
        }

        ~SupplyOperationInputUpdate()
        {

            this.SupplyOperationItems = null;
        }

        public string Token { get; set; }
        /// <summary>
        /// As in the full-edit shape, an omitted ID reads as 0, not null.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        public string? BuyerCode { get; set; }
        public int? BuyerID { get; set; }
        public string? CostCentreName { get; set; }
        public string? Currency { get; set; }
        public string? DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string? DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string? ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string? ExpenseAccountForFreeSupply { get; set; }
        public string? ExpenseForWriteOffAccount { get; set; }
        public string? IncomesAccountForSupply { get; set; }
        public string? IncomesAccountForUntaxed { get; set; }
        public string? IncomesAccountForZeroVAT { get; set; }
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public int? OA_ExpenseAccountForFreeSupplyID { get; set; }
        public int? OA_ExpenseForWriteOffAccountsID { get; set; }
        public int? OA_IncomesAccountForSupplyID { get; set; }
        public int? OA_IncomesAccountForUntaxedID { get; set; }
        public int? OA_IncomesAccountForZeroVATID { get; set; }
        public int? OA_ParentForBuyerAccountsID { get; set; }
        public int? OA_PayableExciseAccountsID { get; set; }
        public int? OA_PayableVATAccountsID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_StatusID { get; set; }
        public string? ParentForBuyerAccount { get; set; }
        public string? PayableExciseAccount { get; set; }
        public string? PayableVATAccount { get; set; }
        public double? Rate { get; set; }
        public string? ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        public string? ReceiverCode { get; set; }
        public int? ReceiverID { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string? RS_TaxDocument_Number { get; set; }
        public int? RS_VAT_ID { get; set; }
        public string? RS_VAT_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string? RS_Waybill_Number { get; set; }
        public string? SalePriceType { get; set; }
        public string? Status { get; set; }
        public string? SupplierAddress { get; set; }
        public int? SupplierAddressesID { get; set; }
        public bool? CreateAccountingEntries { get; set; }
        /// <summary>
        /// ClearItems sits beside the item list. This shape only carries both values, each of which
        /// may be absent, and does not itself decide how they combine.
        /// </summary>
        public bool? ClearItems { get; set; }

        /// <summary>
        /// Rows are keyed by OA_ManagerialEntriesID, which is non-nullable, so a row sent without a
        /// key reads as 0.
        /// </summary>
        public List<SupplyOperationItemUpdate> SupplyOperationItems { get; set; }

    }
    /// <summary>
    /// Delete shape: only the token and the transaction ID. It has no constructor, so unlike the
    /// other shapes Token is null rather than an empty string when it is not set.
    /// </summary>
    public class SupplyOperationInputDelete
    {
        // class to delete a supply operation

        public string Token { get; set; }
        /// <summary>
        /// An omitted ID reads as 0.
        /// </summary>
        public int OA_TransactionsID { get; set; }

    }

}
