/*
 * Carries what a client sends to save an existing customer order: the transaction ID, the header,
 * parties, currency, status and the order lines. Unlike the full record, it has no totals such as
 * Amount, VAT or Excise, and it identifies buyer and receiver by code and ID, without their names.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;


namespace OAWebAPI.Models
{
    /// <summary>
    /// Request shape for saving a customer order.
    /// </summary>
    public class OrderFromByuerInput
    {
        public string Token { get; set; }
        /// <summary>
        /// Identifies the order being saved; as a non-nullable int it reads 0 when a request leaves
        /// it out.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        public string BuyerCode { get; set; }
        public int? BuyerID { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// A string here, while the full record holds DocumentNumber as a nullable int.
        /// </summary>
        public string DocumentNumber { get; set; }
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
        /// <summary>
        /// Lines use the full OrderFromByuerItem shape, while the add request uses the shorter
        /// OrderFromByuerItemAdd.
        /// </summary>
        public List<OrderFromByuerItem> OrdersFromByuerItems { get; set; }
        /// <summary>
        /// Starts with an empty token and an empty item list.
        /// </summary>
        public OrderFromByuerInput()
        {
            Token = "";
            // A request sent without lines therefore yields an empty list rather than null.
            OrdersFromByuerItems = new List<OrderFromByuerItem>();
        }
        ~OrderFromByuerInput()
        { 
            OrdersFromByuerItems = null;
        }
    }
}
