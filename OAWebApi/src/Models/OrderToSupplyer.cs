/*
 * Defines the supplier order in five shapes: the full order as read back, a general input, an add
 * request, an update request and a delete request. The full form carries fields the request forms
 * leave out: totals, VAT types, status text, seller and supplier names, and the transaction type.
 * The add form drops OA_TransactionsID. The update form adds ClearItems and uses
 * OrderToSupplyerItemUpdate lines. The delete form keeps only Token and the ID. Every form with a
 * line list builds an empty list in its constructor, so callers can add lines at once.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models;

public class OrderToSupplyer
{
    public string? Token { get; set; }
    public int OA_TransactionsID { get; set; }

    public double? Amount { get; set; }
    public string? CostCentreName { get; set; }
    public string? Currency { get; set; }
    public int? DebitorCreditorVATType { get; set; }
    public string? DocumentComment { get; set; }
    public DateTime? DocumentDate { get; set; }
    public int? DocumentNumber { get; set; }
    public DateTime? DueDate { get; set; }
    public double? Excise { get; set; }
    /// <summary>
    /// IsDueDateNULL is a separate flag beside the nullable DueDate and appears only on the full
    /// form; no request form carries it.
    /// </summary>
    public bool? IsDueDateNULL { get; set; }
    public bool? IsRateFixed { get; set; }
    public int? OA_CostCentreID { get; set; }
    public int? OA_CurrenciesID { get; set; }
    public int? OA_StatusID { get; set; }
    public int? OA_TransactionTypesID { get; set; }
    public int? OwnerVATType { get; set; }
    /// <summary>
    /// Rate, IsRateFixed and OA_CurrenciesID are each separately nullable, so one may be set while
    /// another is null.
    /// </summary>
    public double? Rate { get; set; }
    public string? Receiver { get; set; }
    public string? ReceiverAddress { get; set; }
    public int? ReceiverAddressesID { get; set; }
    public string? SellerCode { get; set; }
    public int? SellerID { get; set; }
    public string? SellerName { get; set; }
    public string? Status { get; set; }
    public string? Supplier { get; set; }
    public string? SupplierAddress { get; set; }
    public int? SupplierAddressID { get; set; }
    public string? SupplierCode { get; set; }
    public int? SupplierID { get; set; }
    public string? SupplierName { get; set; }
    public double? VAT { get; set; }
    public List<OrderToSupplyerItem> OrderToSupplyerItems { get; set; }

    /// <summary>
    /// Token and the line list start non-null, so a freshly built object can be filled in without
    /// null checks.
    /// </summary>
    public OrderToSupplyer()
    {
        Token = "";
        OrderToSupplyerItems = new List<OrderToSupplyerItem>();
    }

    ~OrderToSupplyer()
    {
        OrderToSupplyerItems = null;
    }

}

/// <summary>
/// Uses OrderToSupplyerItem, the full line type, for its lines, unlike the add and update forms,
/// which have their own line types.
/// </summary>
public class OrderToSupplyerInput
{
    public string Token { get; set; }
    public int OA_TransactionsID { get; set; }
    public string? CostCentreName { get; set; }
    public string? Currency { get; set; }
    public string? DocumentComment { get; set; }
    public DateTime? DocumentDate { get; set; }
    /// <summary>
    /// DocumentNumber is a string in every request form here but int? on OrderToSupplyer, so it
    /// must be converted when it moves between them.
    /// </summary>
    public string? DocumentNumber { get; set; }
    public DateTime? DueDate { get; set; }
    public bool? IsRateFixed { get; set; }
    public int? OA_CostCentreID { get; set; }
    public int? OA_CurrenciesID { get; set; }
    public int? OA_StatusID { get; set; }
    public double? Rate { get; set; }
    public string? ReceiverAddress { get; set; }
    public int? ReceiverAddressesID { get; set; }
    public string? SellerCode { get; set; }
    public int? SellerID { get; set; }
    public string? Status { get; set; }
    public string? SupplierAddress { get; set; }
    public int? SupplierAddressID { get; set; }
    public string? SupplierCode { get; set; }
    public int? SupplierID { get; set; }
    public List<OrderToSupplyerItem> OrderToSupplyerItems { get; set; }

    public OrderToSupplyerInput()
    {
        Token = "";
        OrderToSupplyerItems = new List<OrderToSupplyerItem>();
    }

    ~OrderToSupplyerInput()
    {
        OrderToSupplyerItems = null;
    }
}

/// <summary>
/// Lacks OA_TransactionsID, so nothing in this form names an existing order.
/// </summary>
public class OrderToSupplyerInputAdd
{
    public string Token { get; set; }
    public string? CostCentreName { get; set; }
    public string? Currency { get; set; }
    public string? DocumentComment { get; set; }
    public DateTime? DocumentDate { get; set; }
    public string? DocumentNumber { get; set; }
    public DateTime? DueDate { get; set; }
    public bool? IsRateFixed { get; set; }
    public int? OA_CostCentreID { get; set; }
    public int? OA_CurrenciesID { get; set; }
    public int? OA_StatusID { get; set; }
    public double? Rate { get; set; }
    public string? ReceiverAddress { get; set; }
    public int? ReceiverAddressesID { get; set; }
    public string? SellerCode { get; set; }
    public int? SellerID { get; set; }
    public string? Status { get; set; }
    public string? SupplierAddress { get; set; }
    public int? SupplierAddressID { get; set; }
    public string? SupplierCode { get; set; }
    public int? SupplierID { get; set; }
    public List<OrderToSupplyerItemAdd> OrderToSupplyerItems { get; set; }

    public OrderToSupplyerInputAdd()
    {
        Token = "";
        OrderToSupplyerItems = new List<OrderToSupplyerItemAdd>();
    }

    ~OrderToSupplyerInputAdd()
    {
        OrderToSupplyerItems = null;
    }
}

public class OrderToSupplyerInputUpdate
{
    /// <summary>
    /// Token is declared nullable on this form only, unlike the other request forms; the
    /// constructor still starts it non-null.
    /// </summary>
    public string? Token { get; set; }
    public int OA_TransactionsID { get; set; }
    public string? CostCentreName { get; set; }
    public string? Currency { get; set; }
    public string? DocumentComment { get; set; }
    public DateTime? DocumentDate { get; set; }
    public string? DocumentNumber { get; set; }
    public DateTime? DueDate { get; set; }
    public bool? IsRateFixed { get; set; }
    public int? OA_CostCentreID { get; set; }
    public int? OA_CurrenciesID { get; set; }
    public int? OA_StatusID { get; set; }
    public double? Rate { get; set; }
    public string? ReceiverAddress { get; set; }
    public int? ReceiverAddressesID { get; set; }
    public string? SellerCode { get; set; }
    public int? SellerID { get; set; }
    public string? Status { get; set; }
    public string? SupplierAddress { get; set; }
    public int? SupplierAddressID { get; set; }
    public string? SupplierCode { get; set; }
    public int? SupplierID { get; set; }
    /// <summary>
    /// ClearItems appears only on the update form. As a nullable bool, an omitted value stays null,
    /// which differs from an explicit false.
    /// </summary>
    public bool? ClearItems { get; set; }
    public List<OrderToSupplyerItemUpdate> OrderToSupplyerItems { get; set; }

    public OrderToSupplyerInputUpdate()
    {
        Token = "";
        OrderToSupplyerItems = new List<OrderToSupplyerItemUpdate>();
    }

    ~OrderToSupplyerInputUpdate()
    {
        OrderToSupplyerItems = null;
    }

}

/// <summary>
/// Carries no order data or lines, only Token and the ID of the order it names.
/// </summary>
public class OrderToSupplyerInputDelete
{
    public string Token { get; set; }
    public int OA_TransactionsID { get; set; }
}
