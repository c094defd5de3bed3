/*
 * Models one supply operation as a header with a list of SupplyOperationItem lines. The header
 * gathers document data; buyer, receiver and supplier; income, expense, VAT and excise accounts,
 * most as a name string paired with a nullable id; sale price type; status; RS document
 * references; and totals. The constructor starts Token empty and creates SupplyOperationItems as
 * an empty list, so callers can add lines without a null check.
 */
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class SupplyOperation
    {
        public string Token { get; set; }

        /// <summary>
        /// OA_TransactionsID, Excise, OwnerVATType and VAT are the only non-nullable scalar fields,
        /// so they read 0 on an unset header while every other number, flag and date stays null.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        public double? Amount { get; set; }
        public string BuyerCode { get; set; }
        public int? BuyerID { get; set; }
        public string BuyerName { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public int? DebitorCreditorVATType { get; set; }
        public bool? DocumentalConfirm { get; set; }
        public string DocumentComment { get; set; }
        public System.DateTime? DocumentDate { get; set; }
        public int? DocumentNumber { get; set; }
        public System.DateTime? DueDate { get; set; }
        public double Excise { get; set; }
        public string ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string ExpenseAccountForFreeSupply { get; set; }
        public string ExpenseForWriteOffAccount { get; set; }
        public string IncomesAccountForSupply { get; set; }
        public string IncomesAccountForUntaxed { get; set; }
        public string IncomesAccountForZeroVAT { get; set; }
        /// <summary>
        /// IsDueDateNULL is its own bool?, set independently of whether DueDate holds a value.
        /// </summary>
        public bool? IsDueDateNULL { get; set; }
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
        public string ParentForBuyerAccount { get; set; }
        public string PayableExciseAccount { get; set; }
        public string PayableVATAccount { get; set; }
        public double? Rate { get; set; }
        /// <summary>
        /// The receiver is given as a code, id and name plus an address string and a nullable
        /// ReceiverAddressesID, alongside a separate buyer code, id and name.
        /// </summary>
        public string ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        public string ReceiverCode { get; set; }
        public int? ReceiverID { get; set; }
        public string ReceiverName { get; set; }
        public bool? ReflectInformationInEntries { get; set; }
        /// <summary>
        /// RS_TaxDocument, RS_VAT and RS_Waybill each come as a nullable id with a matching number
        /// string.
        /// </summary>
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public int? SalePriceChangingLastReason { get; set; }
        public string SalePriceType { get; set; }
        public string Status { get; set; }
        public string Supplier { get; set; }
        public string SupplierAddress { get; set; }
        public int? SupplierAddressesID { get; set; }
        public int? SupplierID { get; set; }
        public double VAT { get; set; }
        /// <summary>
        /// Setting this to null through the public setter removes the empty-list default the
        /// constructor gives.
        /// </summary>
        public List<SupplyOperationItem> SupplyOperationItems { get; set; }

        public SupplyOperation()
        {
            Token = "";
            SupplyOperationItems = new List<SupplyOperationItem>();
        }

        ~SupplyOperation()
        {
            SupplyOperationItems = null;
        }
    }
}
