/*
 * Holds one list entry of header fields for an order record, plus a list of OrderToSupplyerItem
 * lines. Apart from the key OA_TransactionsID, every value-type field (amounts, rates, dates, IDs,
 * the rate flag) is nullable, so a value that was never set stays null instead of reading as 0,
 * false or the minimum date. The constructor creates the line list empty, so lines can be added at
 * once without a null check.
 */
using OA_BusinessObject;
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class OrderToSupplyerListItem
    {
        public int OA_TransactionsID { get; set; }
        public double? Amount { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public int? DebitorCreditorVATType { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public int? DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public double? Excise { get; set; }
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_StatusID { get; set; }
        public int? OA_TransactionTypesID { get; set; }
        public int? OwnerVATType { get; set; }
        public double? Rate { get; set; }
        public string Receiver { get; set; }
        public string ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        public string SellerCode { get; set; }
        public int? SellerID { get; set; }
        public string SellerName { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public int? SupplierAddressID { get; set; }
        public string SupplierCode { get; set; }
        public int? SupplierID { get; set; }
        public string SupplierName { get; set; }
        public double? VAT { get; set; }

        public List<OrderToSupplyerItem> OrderToSupplyerItems { get; set; }
        public OrderToSupplyerListItem()
        {
            OrderToSupplyerItems = new List<OrderToSupplyerItem>();
        }

        /// <summary>
        /// Finalizer: the garbage collector calls it at no set time when it reclaims the instance,
        /// and it only sets the line list reference to null, so callers cannot rely on it to clear
        /// the list at any given point.
        /// </summary>
        ~OrderToSupplyerListItem()
        {
            OrderToSupplyerItems = null;
        }


    }
}
