/*
 * One customer-return document with its rows, in the shape used for list results. It repeats most
 * header fields of the add and update requests. It adds display names for buyer, receiver and
 * supplier, owner and debtor/creditor VAT types, confirmation and reflection flags, and the
 * transaction and transaction-type IDs. It also holds amount, VAT and excise totals and the item
 * rows in the full row type.
 */
namespace OAWebAPI.Models
{
    public class ReturnFromCustomerListItem
    {
        public int OA_TransactionsID { get; set; }
        public double? Amount { get; set; }
        public string BuyerCode { get; set; }
        public Int32? BuyerID { get; set; }
        public string BuyerName { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public Int32? DebitorCreditorVATType { get; set; }
        public bool? DocumentalConfirm { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// An Int32? here, whereas the add and update requests take DocumentNumber as a string.
        /// </summary>
        public Int32? DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Excise and VAT are plain doubles, so they read 0 when not filled, unlike the nullable
        /// Amount.
        /// </summary>
        public double Excise { get; set; }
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
        public Int32? OA_TransactionTypesID { get; set; }
        public int OwnerVATType { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public Int32? ReceiverAddressID { get; set; }
        public string ReceiverCode { get; set; }
        public Int32? ReceiverID { get; set; }
        public string ReceiverName { get; set; }
        public bool? ReflectInformationInEntries { get; set; }
        public Int32? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public Int32? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public Int32? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string Status { get; set; }
        public string Supplier { get; set; }
        public string SupplierAddress { get; set; }
        public Int32? SupplierAddressesID { get; set; }
        public Int32? SupplierID { get; set; }
        public double VAT { get; set; }
        public List<ReturnFromCustomerItem> ReturnFromCustomerItems { get; set; }

        /// <summary>
        /// Starts the item list empty so a document with no rows has an empty list rather than
        /// null. Unlike the input types, this type has no Token.
        /// </summary>
        public ReturnFromCustomerListItem()
        {
            ReturnFromCustomerItems = new List<ReturnFromCustomerItem>();
        }

        ~ReturnFromCustomerListItem()
        {
            ReturnFromCustomerItems = null;
        }
    }
}
