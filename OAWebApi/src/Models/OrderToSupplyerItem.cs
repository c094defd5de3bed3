/*
 * Defines the lines of a supplier order: the full line as read back, and the reduced shapes used
 * to add or update lines. Each shape holds quantity, unit, price, amount, VAT and excise values
 * for one item. Each also holds the supplier's own code, name and unit for that item, plus account
 * and cost centre data. The full line also carries fields the request shapes lack, such as the
 * item name, ItemType, ItemVATType, the register unit data and SequenceNumber.
 */
namespace OAWebAPI.Models;

public class OrderToSupplyerItem
{
    public int? OA_ManagerialEntriesID { get; set; }
    public int? OA_TransactionsID { get; set; }
    public string? Code { get; set; }
    public string? Item { get; set; }
    public int? OA_ItemsID { get; set; }
    public double? Quantity { get; set; }
    public string? Unit { get; set; }
    public int? OA_StockUnitsID { get; set; }
    public double? Price { get; set; }
    public double? Amount { get; set; }
    public double? VATRate { get; set; }
    public double? VAT { get; set; }
    public double? ExciseRate { get; set; }
    public double? Excise { get; set; }
    public double? QuantityInRegisterUnit { get; set; }

    public string? SupplierItemCode { get; set; }
    public string? SupplierItemName { get; set; }
    public string? SupplierItemUnit { get; set; }

    /// <summary>
    /// ItemVATType and SupplierItemVATType sit side by side, so both an item's own VAT type and the
    /// supplier's can be kept. The request shapes carry only SupplierItemVATType.
    /// </summary>
    public int? ItemType { get; set; }
    public int? ItemVATType { get; set; }
    public int? SupplierItemVATType { get; set; }

    public int? OA_AccountsID { get; set; }
    public string? RegisterParentAccount { get; set; }
    public bool? HasADoubleRegistrationUnit { get; set; }
    public int? OA_StockUnitsIDRegisterUnit { get; set; }
    public string? RegisterUnit { get; set; }

    /// <summary>
    /// Unlike a transfer line, a supplier order line has a single CostCentre with its ID, not a
    /// from and to pair.
    /// </summary>
    public string? CostCentre { get; set; }
    public int? OA_CostCentreID { get; set; }

    public int? SequenceNumber { get; set; }
    public string? Comment { get; set; }
}

/// <summary>
/// Carries no OA_ManagerialEntriesID or DeleteRow, so it cannot refer to or remove an existing
/// line.
/// </summary>
public class OrderToSupplyerItemAdd
{
    public string? Code { get; set; }
    public int? OA_ItemsID { get; set; }
    public double? Quantity { get; set; }
    public string? Unit { get; set; }
    public int? OA_StockUnitsID { get; set; }
    public double? Price { get; set; }
    public double? Amount { get; set; }
    public double? VATRate { get; set; }
    public double? VAT { get; set; }
    public double? ExciseRate { get; set; }
    public double? Excise { get; set; }
    public double? QuantityInRegisterUnit { get; set; }

    public string? SupplierItemCode { get; set; }
    public string? SupplierItemName { get; set; }
    public string? SupplierItemUnit { get; set; }

    public int? SupplierItemVATType { get; set; }

    public int? OA_AccountsID { get; set; }
    public string? RegisterParentAccount { get; set; }

    public string? CostCentre { get; set; }
    public int? OA_CostCentreID { get; set; }

    public string? Comment { get; set; }
}

/// <summary>
/// Matches OrderToSupplyerItemAdd field for field, plus OA_ManagerialEntriesID and DeleteRow. An
/// omitted DeleteRow stays null rather than false.
/// </summary>
public class OrderToSupplyerItemUpdate
{
    public int? OA_ManagerialEntriesID { get; set; }
    public bool? DeleteRow { get; set; }
    public string? Code { get; set; }
    public int? OA_ItemsID { get; set; }
    public double? Quantity { get; set; }
    public string? Unit { get; set; }
    public int? OA_StockUnitsID { get; set; }
    public double? Price { get; set; }
    public double? Amount { get; set; }
    public double? VATRate { get; set; }
    public double? VAT { get; set; }
    public double? ExciseRate { get; set; }
    public double? Excise { get; set; }
    public double? QuantityInRegisterUnit { get; set; }

    public string? SupplierItemCode { get; set; }
    public string? SupplierItemName { get; set; }
    public string? SupplierItemUnit { get; set; }

    public int? SupplierItemVATType { get; set; }

    public int? OA_AccountsID { get; set; }
    public string? RegisterParentAccount { get; set; }

    public string? CostCentre { get; set; }
    public int? OA_CostCentreID { get; set; }

    public string? Comment { get; set; }
}
