/*
 * Carries the fields a caller sends to add an OrderFromByuer document, with lines of type
 * OrderFromByuerItemAdd. It has no OA_TransactionsID, no VAT or excise totals, and no buyer,
 * receiver or supplier names beyond codes and IDs. It adds DeliveryDate, which OrderFromByuer
 * lacks. The constructor starts Token and the item list empty.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;


namespace OAWebAPI.Models
{
    public class OrderFromByuerInputAdd
    {
        public string Token { get; set; }
        public string BuyerCode { get; set; }
        public int? BuyerID { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// A string here, unlike the int? DocumentNumber of OrderFromByuer, so any text the caller
        /// sends is kept as it is.
        /// </summary>
        public string DocumentNumber { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public DateTime? DueDate { get; set; }
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_StatusID { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        public string ReceiverCode { get; set; }
        public int? ReceiverID { get; set; }
        public string SalePriceType { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public int? SupplierAddressesID { get; set; }
        public int? SupplierID { get; set; }
        public List<OrderFromByuerItemAdd> OrdersFromByuerItems { get; set; }
        public OrderFromByuerInputAdd()
        {
            Token = "";
            OrdersFromByuerItems = new List<OrderFromByuerItemAdd>();
        }
        ~OrderFromByuerInputAdd()
        { 
            OrdersFromByuerItems = null;
        }
    }
}
