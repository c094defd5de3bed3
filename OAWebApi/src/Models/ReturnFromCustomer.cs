/*
 * Holds a full return-from-customer document: buyer, receiver and supplier with addresses,
 * document and due dates, currency and rate, and status. It also holds the accounts for income,
 * buyer, paid VAT and excise and returned-good loss, linked RS_ documents, totals and a list of
 * ReturnFromCustomerItem rows. Most fields are nullable, but Excise, VAT, OwnerVATType and
 * OA_TransactionsID are plain values that read 0 when unset. The constructor sets Token to an
 * empty string and creates an empty item list.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class ReturnFromCustomer
    {
        public string Token { get; set; }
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
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// DocumentNumber is int? here but a string in ReturnFromCustomerInput.
        /// </summary>
        public int? DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public double Excise { get; set; }
        /// <summary>
        /// Each account appears twice, as a string and as a matching OA_...ID, for example
        /// IncomeAccountForEqualize with OA_IncomeAccountForEqualizeID; nothing here keeps the two
        /// in step.
        /// </summary>
        public string IncomeAccountForEqualize { get; set; }
        public string IncomeAccountForUntaxed { get; set; }
        public string IncomeAccountForZeroVAT { get; set; }
        /// <summary>
        /// IsDueDateNULL is a separate bool? flag beside the nullable DueDate; the class does not
        /// derive one from the other.
        /// </summary>
        public bool? IsDueDateNULL { get; set; }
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
        public int? OA_TransactionTypesID { get; set; }
        public int OwnerVATType { get; set; }
        public string ParentAccountForBuyer { get; set; }
        public string PayedExciseAccount { get; set; }
        public string PayedVATAccount { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public int? ReceiverAddressID { get; set; }
        public string ReceiverCode { get; set; }
        public int? ReceiverID { get; set; }
        public string ReceiverName { get; set; }
        public bool? ReflectInformationInEntries { get; set; }
        public string ReturnedGoodLossAccount { get; set; }
        /// <summary>
        /// Each RS_ link is a pair of a nullable id and a Number string, for the tax document, VAT
        /// and waybill.
        /// </summary>
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string Status { get; set; }
        public string Supplier { get; set; }
        public string SupplierAddress { get; set; }
        public int? SupplierAddressesID { get; set; }
        public int? SupplierID { get; set; }
        public double VAT { get; set; }
        public List<ReturnFromCustomerItem> ReturnFromCustomerItems { get; set; }

        public ReturnFromCustomer()
        {
            Token = "";
            ReturnFromCustomerItems = new List<ReturnFromCustomerItem>();
        }
        ~ReturnFromCustomer()
        {
            ReturnFromCustomerItems = null;
        }
    }
}
