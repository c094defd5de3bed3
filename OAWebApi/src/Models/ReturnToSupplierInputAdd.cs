/*
 * Request bodies for a return to a supplier, in four shapes. ReturnToSupplierInput pairs the
 * transaction ID with the header and rows of the ReturnToSupplierItem type.
 * ReturnToSupplierInputAdd and ReturnToSupplierInputUpdate carry the same header with
 * CreateAccountingEntries and ClearItems flags and lists of their own add and update row types;
 * the update also names the transaction to change. ReturnToSupplierInputDelete holds just the
 * token and transaction ID. Header fields cover seller, supplier, receiver address, currency and
 * rate, cost centre, expense, VAT, excise and return accounts, status and tax-service references,
 * most as both text and ID.
 */
namespace OAWebAPI.Models
{
    /// <summary>
    /// Header plus rows of the same item type that ReturnToSupplier holds. Unlike the add and
    /// update shapes, it has no CreateAccountingEntries or ClearItems flag.
    /// </summary>
    public class ReturnToSupplierInput
    {
        public string Token { get; set; }
        /// <summary>
        /// A plain int, so an instance without it set reads 0.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// Text here, while ReturnToSupplier holds DocumentNumber as Int32?.
        /// </summary>
        public string DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string ExpenseForWriteOffAccount { get; set; }
        public bool? IsRateFixed { get; set; }
        public Int32? OA_CostCentreID { get; set; }
        public Int32? OA_CurrenciesID { get; set; }
        public Int32? OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public Int32? OA_ExpenseForWriteOffAccountsID { get; set; }
        public Int32? OA_ParentAccountOfSupplierID { get; set; }
        public Int32? OA_PayedExciseAccountsID { get; set; }
        public Int32? OA_PayedVATAccountID { get; set; }
        public Int32? OA_PurchasedItemReturnAccountID { get; set; }
        public Int32? OA_StatusID { get; set; }
        public string ParentAccountOfSupplier { get; set; }
        public string PayedExciseAccount { get; set; }
        public string PayedVATAccount { get; set; }
        public string PurchasedItemReturnAccount { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public Int32? ReceiverAddressesID { get; set; }
        public Int32? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public Int32? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public Int32? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        /// <summary>
        /// The seller is given both as a code and as an ID, as are the supplier and the accounts.
        /// This type holds both forms without choosing between them.
        /// </summary>
        public string SellerCode { get; set; }
        public Int32? SellerID { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public Int32? SupplierAddressID { get; set; }
        public string SupplierCode { get; set; }
        public Int32? SupplierID { get; set; }
        public List<ReturnToSupplierItem> ReturnToSupplierItems { get; set; }

        /// <summary>
        /// Token starts as an empty string and the row list as an empty list, so code reading a
        /// fresh instance meets no null there.
        /// </summary>
        public ReturnToSupplierInput()
        {
            Token = "";
            ReturnToSupplierItems = new List<ReturnToSupplierItem>();
        }

        ~ReturnToSupplierInput()
        {
            ReturnToSupplierItems = null;
        }
    }

    /// <summary>
    /// Header for a new return to a supplier, with no transaction ID. Unlike
    /// ReturnFromCustomerInputAdd, it also carries ClearItems.
    /// </summary>
    public class ReturnToSupplierInputAdd
    {
        public string Token { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string ExpenseForWriteOffAccount { get; set; }
        public bool? IsRateFixed { get; set; }
        public Int32? OA_CostCentreID { get; set; }
        public Int32? OA_CurrenciesID { get; set; }
        public Int32? OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public Int32? OA_ExpenseForWriteOffAccountsID { get; set; }
        public Int32? OA_ParentAccountOfSupplierID { get; set; }
        public Int32? OA_PayedExciseAccountsID { get; set; }
        public Int32? OA_PayedVATAccountID { get; set; }
        public Int32? OA_PurchasedItemReturnAccountID { get; set; }
        public Int32? OA_StatusID { get; set; }
        public string ParentAccountOfSupplier { get; set; }
        public string PayedExciseAccount { get; set; }
        public string PayedVATAccount { get; set; }
        public string PurchasedItemReturnAccount { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public Int32? ReceiverAddressesID { get; set; }
        public Int32? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public Int32? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public Int32? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string SellerCode { get; set; }
        public Int32? SellerID { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public Int32? SupplierAddressID { get; set; }
        public string SupplierCode { get; set; }
        public Int32? SupplierID { get; set; }
        /// <summary>
        /// Nullable, so a request can set it true, false or leave it out.
        /// </summary>
        public bool? CreateAccountingEntries { get; set; }
        public bool? ClearItems { get; set; }
        /// <summary>
        /// Rows use the add item type, distinct from the one ReturnToSupplierInput takes.
        /// </summary>
        public List<ReturnToSupplierItemAdd> ReturnToSupplierItems { get; set; }

        /// <summary>
        /// Gives Token an empty string and the row list an empty list, so neither is null on a new
        /// request object.
        /// </summary>
        public ReturnToSupplierInputAdd()
        {
            Token = "";
            ReturnToSupplierItems = new List<ReturnToSupplierItemAdd>();
        }

        ~ReturnToSupplierInputAdd()
        {
            ReturnToSupplierItems = null;
        }
    }

    /// <summary>
    /// The same header and flags as the add shape, plus the transaction to change.
    /// </summary>
    public class ReturnToSupplierInputUpdate
    {
        public string Token { get; set; }
        /// <summary>
        /// A plain int rather than nullable, so an update that omits it carries 0.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string ExpenseForWriteOffAccount { get; set; }
        public bool? IsRateFixed { get; set; }
        public Int32? OA_CostCentreID { get; set; }
        public Int32? OA_CurrenciesID { get; set; }
        public Int32? OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public Int32? OA_ExpenseForWriteOffAccountsID { get; set; }
        public Int32? OA_ParentAccountOfSupplierID { get; set; }
        public Int32? OA_PayedExciseAccountsID { get; set; }
        public Int32? OA_PayedVATAccountID { get; set; }
        public Int32? OA_PurchasedItemReturnAccountID { get; set; }
        public Int32? OA_StatusID { get; set; }
        public string ParentAccountOfSupplier { get; set; }
        public string PayedExciseAccount { get; set; }
        public string PayedVATAccount { get; set; }
        public string PurchasedItemReturnAccount { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public Int32? ReceiverAddressesID { get; set; }
        public Int32? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public Int32? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public Int32? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string SellerCode { get; set; }
        public Int32? SellerID { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public Int32? SupplierAddressID { get; set; }
        public string SupplierCode { get; set; }
        public Int32? SupplierID { get; set; }
        public bool? CreateAccountingEntries { get; set; }
        public bool? ClearItems { get; set; }
        /// <summary>
        /// Rows use the update item type rather than the add or full item types.
        /// </summary>
        public List<ReturnToSupplierItemUpdate> ReturnToSupplierItems { get; set; }

        public ReturnToSupplierInputUpdate()
        {
            Token = "";
            // Starts the row list empty, so an update with no rows iterates nothing instead of
            // meeting null.
            ReturnToSupplierItems = new List<ReturnToSupplierItemUpdate>();
        }

        ~ReturnToSupplierInputUpdate()
        {
            ReturnToSupplierItems = null;
        }
    }

    /// <summary>
    /// Holds only the token and the target transaction. The ID is a plain int, so a missing value
    /// reads as 0.
    /// </summary>
    public class ReturnToSupplierInputDelete
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
    }
}
