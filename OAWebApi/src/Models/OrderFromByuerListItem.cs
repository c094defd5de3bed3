/*
 * Describes one buyer order as a row in a list. It holds header fields such as buyer, receiver,
 * supplier, dates, currency, status and totals, and its lines are in OrdersFromByuerItems.
 * OA_TransactionsID is the only non-nullable field, so it always has a value and reads 0 until
 * set; every other field may be null when a source leaves it out.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models;

public class OrderFromByuerListItem
{
    public int OA_TransactionsID { get; set; }

    public double? Amount { get; set; }
    public string? BuyerCode { get; set; }
    public int? BuyerID { get; set; }
    public string? BuyerName { get; set; }
    public string? CostCentreName { get; set; }
    public string? Currency { get; set; }
    public int? DebitorCreditorVATType { get; set; }
    public string? DocumentComment { get; set; }
    public DateTime? DeliveryDate { get; set; }
    public DateTime? DocumentDate { get; set; }
    public int? DocumentNumber { get; set; }
    public DateTime? DueDate { get; set; }
    public double? Excise { get; set; }
    public bool? IsRateFixed { get; set; }
    public int? OA_CostCentreID { get; set; }
    public int? OA_CurrenciesID { get; set; }
    public int? OA_SalePriceTypesID { get; set; }
    public int? OA_StatusID { get; set; }
    public int? OA_TransactionTypesID { get; set; }
    public int? OwnerVATType { get; set; }
    public double? Rate { get; set; }
    public string? ReceiverAddress { get; set; }
    public int? ReceiverAddressesID { get; set; }
    public string? ReceiverCode { get; set; }
    public int? ReceiverID { get; set; }
    public string? ReceiverName { get; set; }
    public bool? ReflectInformationInEntries { get; set; }
    public int? SalePriceChangingLastReason { get; set; }
    public string? SalePriceType { get; set; }
    public string? Status { get; set; }
    public string? Supplier { get; set; }
    public string? SupplierAddress { get; set; }
    public int? SupplierAddressesID { get; set; }
    public int? SupplierID { get; set; }
    public double? VAT { get; set; }

    public List<OrderFromByuerItem> OrdersFromByuerItems { get; set; }

    /// <summary>
    /// The constructor creates an empty list, so lines can be added to a new object right away, and
    /// a header with no lines reports zero items rather than null.
    /// </summary>
    public OrderFromByuerListItem()
    {
        OrdersFromByuerItems = new List<OrderFromByuerItem>();
    }

    ~OrderFromByuerListItem()
    {
        OrdersFromByuerItems = null;
    }

}
