/*
 * Carries one OrderFromByuer document. It holds buyer, receiver and supplier parties with their
 * addresses, currency and rate, status, sale price type, VAT and excise totals, and its lines as
 * OrderFromByuerItem. Every value except OA_TransactionsID is nullable, so an unset field stays
 * null, while OA_TransactionsID defaults to 0. The constructor starts Token and the item list
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;


namespace OAWebAPI.Models
{
    public class OrderFromByuer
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
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// Typed int? here, while the add and update inputs carry DocumentNumber as a string, so
        /// copying between them needs a conversion that these classes do not perform.
        /// </summary>
        public int? DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public double? Excise { get; set; }
        /// <summary>
        /// Kept as its own flag beside DueDate. Nothing in this class sets it from DueDate being
        /// null.
        /// </summary>
        public bool? IsDueDateNULL { get; set; }
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_StatusID { get; set; }
        public int? OA_TransactionTypesID { get; set; }
        public int? OwnerVATType { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        public string ReceiverCode { get; set; }
        public int? ReceiverID { get; set; }
        public string ReceiverName { get; set; }
        public bool? ReflectInformationInEntries { get; set; }
        public int? SalePriceChangingLastReason { get; set; }
        public string SalePriceType { get; set; }
        public string Status { get; set; }
        public string Supplier { get; set; }
        public string SupplierAddress { get; set; }
        public int? SupplierAddressesID { get; set; }
        public int? SupplierID { get; set; }
        public double? VAT { get; set; }
        public List<OrderFromByuerItem> OrdersFromByuerItems { get; set; }
        public OrderFromByuer()
        {
            Token = "";
            OrdersFromByuerItems = new List<OrderFromByuerItem>();
        }
        ~OrderFromByuer()
        {
            OrdersFromByuerItems = null;
        }
    }
}
