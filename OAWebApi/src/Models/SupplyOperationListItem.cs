/*
 * Read-side shape for one supply operation in a list, holding the header plus its line items as
 * SupplyOperationItem rows. The constructor gives it an empty item list, so a fresh instance can
 * be filled without a null check. Besides the header fields shared with the input shapes, it
 * carries names and totals such as BuyerName, ReceiverName, Amount, VAT and Excise.
 */
namespace OAWebAPI.Models
{
    public class SupplyOperationListItem
    {
        public SupplyOperationListItem()
        {
            this.SupplyOperationItems = new List<SupplyOperationItem>();
        }

        ~SupplyOperationListItem()
        {
            this.SupplyOperationItems = null;
        }
        /// <summary>
        /// Non-nullable, like Excise, VAT and OwnerVATType below, so these read as 0 when unset
        /// instead of null.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        public double? Amount { get; set; }
        public string? BuyerCode { get; set; }
        public int? BuyerID { get; set; }
        public string? BuyerName { get; set; }
        public string? CostCentreName { get; set; }
        public string? Currency { get; set; }
        public int? DebitorCreditorVATType { get; set; }
        /// <summary>
        /// DocumentalConfirm, DebitorCreditorVATType, ReflectInformationInEntries and
        /// SalePriceChangingLastReason have no counterpart in any of the input shapes.
        /// </summary>
        public bool? DocumentalConfirm { get; set; }
        public string? DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// An int here but a string in the input shapes. Turning input text into this field fails
        /// for non-numeric text.
        /// </summary>
        public int? DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// A plain double, unlike the nullable Amount, so a missing excise total cannot be told
        /// apart from 0.
        /// </summary>
        public double Excise { get; set; }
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
        public int? OA_TransactionTypesID { get; set; }
        public int OwnerVATType { get; set; }
        public string? ParentForBuyerAccount { get; set; }
        public string? PayableExciseAccount { get; set; }
        public string? PayableVATAccount { get; set; }
        public double? Rate { get; set; }
        public string? ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        public string? ReceiverCode { get; set; }
        public int? ReceiverID { get; set; }
        public string? ReceiverName { get; set; }
        public bool? ReflectInformationInEntries { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string? RS_TaxDocument_Number { get; set; }
        public int? RS_VAT_ID { get; set; }
        public string? RS_VAT_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string? RS_Waybill_Number { get; set; }
        public int? SalePriceChangingLastReason { get; set; }
        public string? SalePriceType { get; set; }
        public string? Status { get; set; }
        public string? Supplier { get; set; }
        public string? SupplierAddress { get; set; }
        public int? SupplierAddressesID { get; set; }
        public int? SupplierID { get; set; }
        public double VAT { get; set; }

        /// <summary>
        /// Uses the same full row type as the full-edit input, so rows read here carry
        /// ErrorPointer, SequenceNumber and the other read-side item fields.
        /// </summary>
        public List<SupplyOperationItem> SupplyOperationItems { get; set; }

    }
}
