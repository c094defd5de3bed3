/*
 * A return-to-supplier document with its header and item rows. It holds the header fields the
 * supplier input types use: seller, supplier, receiver address, currency and rate, cost centre,
 * expense, VAT, excise and return accounts, status and tax-service references. It adds a nullable
 * Amount, plain VAT and Excise doubles that read 0 when unset, and display names for seller and
 * supplier. It also has VAT type values, confirmation and reflection flags, and the
 * transaction-type ID.
 */
namespace OAWebAPI.Models
{
    public class ReturnToSupplier
    {
        /// <summary>
        /// The document itself carries a Token, which the constructor starts as an empty string.
        /// </summary>
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }

        public double? Amount { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public Int32? DebitorCreditorVATType { get; set; }
        public bool? DocumentalConfirm { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// Int32? here, while the supplier input types hold DocumentNumber as a string.
        /// </summary>
        public Int32? DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public double Excise { get; set; }
        public string ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string ExpenseForWriteOffAccount { get; set; }
        /// <summary>
        /// A separate nullable flag beside DueDate; nothing in this type ties its value to whether
        /// DueDate is null.
        /// </summary>
        public bool? IsDueDateNULL { get; set; }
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
        public Int32? OA_TransactionTypesID { get; set; }
        /// <summary>
        /// A plain int, so it reads 0 when not filled, unlike the nullable DebitorCreditorVATType.
        /// </summary>
        public int OwnerVATType { get; set; }
        public string ParentAccountOfSupplier { get; set; }
        public string PayedExciseAccount { get; set; }
        public string PayedVATAccount { get; set; }
        public string PurchasedItemReturnAccount { get; set; }
        public double? Rate { get; set; }
        public string Receiver { get; set; }
        public string ReceiverAddress { get; set; }
        public Int32? ReceiverAddressesID { get; set; }
        public bool? ReflectInformationInEntries { get; set; }
        public Int32? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public Int32? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public Int32? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string SellerCode { get; set; }
        public Int32? SellerID { get; set; }
        public string SellerName { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public Int32? SupplierAddressID { get; set; }
        public string SupplierCode { get; set; }
        public Int32? SupplierID { get; set; }
        public string SupplierName { get; set; }
        public double VAT { get; set; }

        public List<ReturnToSupplierItem> ReturnToSupplierItems { get; set; }

        /// <summary>
        /// Sets Token to an empty string and the item list to an empty list, so neither is null on
        /// a fresh instance.
        /// </summary>
        public ReturnToSupplier()
        {
            Token = "";
            ReturnToSupplierItems = new List<ReturnToSupplierItem>();
        }

        ~ReturnToSupplier()
        {
            ReturnToSupplierItems = null;
        }
    }
}
