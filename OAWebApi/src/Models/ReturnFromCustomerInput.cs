/*
 * Holds a return-from-customer document as supplied by a caller, with the same buyer, receiver,
 * supplier, date, currency, status, account and RS_ link fields as ReturnFromCustomer. It leaves
 * out Amount, VAT, Excise, both VAT types, BuyerName, ReceiverName, Supplier,
 * OA_TransactionTypesID, IsDueDateNULL, DocumentalConfirm and ReflectInformationInEntries. The
 * constructor sets Token to an empty string and creates an empty item list.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class ReturnFromCustomerInput
    {
        public string Token { get; set; }
        /// <summary>
        /// OA_TransactionsID is a plain int, so it is 0 when a caller does not set it.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        public string BuyerCode { get; set; }
        public int? BuyerID { get; set; }        
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// DocumentNumber is a string here, while ReturnFromCustomer holds it as int?.
        /// </summary>
        public string DocumentNumber { get; set; }
        /// <summary>
        /// DueDate is nullable and there is no IsDueDateNULL flag here, so a missing due date can
        /// only show as null.
        /// </summary>
        public DateTime? DueDate { get; set; }
        public string IncomeAccountForEqualize { get; set; }
        public string IncomeAccountForUntaxed { get; set; }
        public string IncomeAccountForZeroVAT { get; set; }
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_IncomeAccountForEqualizeID { get; set; }
        public int? OA_IncomeAccountForUntaxedID { get; set; }
        public int? OA_IncomeAccountForZeroVATID { get; set; }
        public int? OA_ParentAccountForBuyerID { get; set; }
        public int? OA_PayedExciseAccountID { get; set; }
        public int? OA_PayedVATAccountID { get; set; }
        public int? OA_ReturnedGoodLossAccountID { get; set; }
        public int? OA_StatusID { get; set; }
        public string ParentAccountForBuyer { get; set; }
        public string PayedExciseAccount { get; set; }
        public string PayedVATAccount { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public int? ReceiverAddressID { get; set; }
        public string ReceiverCode { get; set; }
        public int? ReceiverID { get; set; }
        public string ReturnedGoodLossAccount { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public int? SupplierAddressesID { get; set; }
        public int? SupplierID { get; set; }
        /// <summary>
        /// Items use the same ReturnFromCustomerItem type as ReturnFromCustomer, not a separate
        /// input item type.
        /// </summary>
        public List<ReturnFromCustomerItem> ReturnFromCustomerItems { get; set; }

        public ReturnFromCustomerInput()
        {
            Token = "";
            ReturnFromCustomerItems = new List<ReturnFromCustomerItem>();
        }
        ~ReturnFromCustomerInput()
        {
            ReturnFromCustomerItems = null;
        }
    }
}
