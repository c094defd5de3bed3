/*
 * Request bodies for creating, changing and removing a return from a customer. The add and update
 * shapes share one document header: buyer, receiver and supplier address, currency and rate, cost
 * centre, income, VAT, excise and returned-goods accounts, status, and tax-service document
 * references. Most of these are given both as text and as a numeric ID, alongside a list of line
 * items. The update shape also names the transaction it targets and has a ClearItems flag. The
 * delete shape carries only the token and that ID, and all three carry a Token string.
 */
namespace OAWebAPI.Models
{
    /// <summary>
    /// Header for a new customer return, with no transaction ID of its own. Apart from Token and
    /// the item list, every member is a string or a nullable value, so each one can arrive without
    /// a value.
    /// </summary>
    public class ReturnFromCustomerInputAdd
    {
        public string Token { get; set; }
        /// <summary>
        /// The buyer is given both as a code and as an ID. The type holds both without choosing
        /// between them, and the same text-plus-ID pairing repeats in the fields below.
        /// </summary>
        public string BuyerCode { get; set; }
        public Int32? BuyerID { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string IncomeAccountForEqualize { get; set; }
        public string IncomeAccountForUntaxed { get; set; }
        public string IncomeAccountForZeroVAT { get; set; }
        public bool? IsRateFixed { get; set; }
        public Int32? OA_CostCentreID { get; set; }
        public Int32? OA_CurrenciesID { get; set; }
        public Int32? OA_IncomeAccountForEqualizeID { get; set; }
        public Int32? OA_IncomeAccountForUntaxedID { get; set; }
        public Int32? OA_IncomeAccountForZeroVATID { get; set; }
        public Int32? OA_ParentAccountForBuyerID { get; set; }
        public Int32? OA_PayedExciseAccountID { get; set; }
        public Int32? OA_PayedVATAccountID { get; set; }
        public Int32? OA_ReturnedGoodLossAccountID { get; set; }
        public Int32? OA_StatusID { get; set; }
        public string ParentAccountForBuyer { get; set; }
        public string PayedExciseAccount { get; set; }
        public string PayedVATAccount { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public Int32? ReceiverAddressID { get; set; }
        public string ReceiverCode { get; set; }
        public Int32? ReceiverID { get; set; }
        public string ReturnedGoodLossAccount { get; set; }
        public Int32? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public Int32? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public Int32? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public Int32? SupplierAddressesID { get; set; }
        public bool? CreateAccountingEntries { get; set; }
        public List<ReturnFromCustomerItemAdd> ReturnFromCustomerItems { get; set; }

        /// <summary>
        /// Token starts as an empty string and the item list as an empty list. Code reading an
        /// instance that never had them set therefore finds no null token and an empty collection
        /// to iterate.
        /// </summary>
        public ReturnFromCustomerInputAdd()
        {
            Token = "";
            ReturnFromCustomerItems = new List<ReturnFromCustomerItemAdd>();
        }

        ~ReturnFromCustomerInputAdd()
        {
            ReturnFromCustomerItems = null;
        }
    }

    public class ReturnFromCustomerInputUpdate
    {
        public string Token { get; set; }
        /// <summary>
        /// A plain int, not nullable like the header IDs, so an update that omits it carries 0.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        public string BuyerCode { get; set; }
        public Int32? BuyerID { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string IncomeAccountForEqualize { get; set; }
        public string IncomeAccountForUntaxed { get; set; }
        public string IncomeAccountForZeroVAT { get; set; }
        public bool? IsRateFixed { get; set; }
        public Int32? OA_CostCentreID { get; set; }
        public Int32? OA_CurrenciesID { get; set; }
        public Int32? OA_IncomeAccountForEqualizeID { get; set; }
        public Int32? OA_IncomeAccountForUntaxedID { get; set; }
        public Int32? OA_IncomeAccountForZeroVATID { get; set; }
        public Int32? OA_ParentAccountForBuyerID { get; set; }
        public Int32? OA_PayedExciseAccountID { get; set; }
        public Int32? OA_PayedVATAccountID { get; set; }
        public Int32? OA_ReturnedGoodLossAccountID { get; set; }
        public Int32? OA_StatusID { get; set; }
        public string ParentAccountForBuyer { get; set; }
        public string PayedExciseAccount { get; set; }
        public string PayedVATAccount { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public Int32? ReceiverAddressID { get; set; }
        public string ReceiverCode { get; set; }
        public Int32? ReceiverID { get; set; }
        public string ReturnedGoodLossAccount { get; set; }
        public Int32? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public Int32? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public Int32? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public Int32? SupplierAddressesID { get; set; }
        public bool? CreateAccountingEntries { get; set; }
        /// <summary>
        /// Exists only on the update shape here; the add shape has no such flag.
        /// </summary>
        public bool? ClearItems { get; set; }
        /// <summary>
        /// Rows use the update item type, which adds a per-row managerial-entry ID and a DeleteRow
        /// flag to the add row's fields.
        /// </summary>
        public List<ReturnFromCustomerItemUpdate> ReturnFromCustomerItems { get; set; }

        public ReturnFromCustomerInputUpdate()
        {
            Token = "";
            ReturnFromCustomerItems = new List<ReturnFromCustomerItemUpdate>();
        }

        ~ReturnFromCustomerInputUpdate()
        {
            ReturnFromCustomerItems = null;
        }
    }

    /// <summary>
    /// Holds only the token and the target transaction. OA_TransactionsID is a plain int, so a
    /// missing value reads as 0.
    /// </summary>
    public class ReturnFromCustomerInputDelete
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
    }
    
}
