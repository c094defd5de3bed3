/*
 * Defines the line types of a transfer order: a full line as read back, and the reduced shapes
 * used when adding or updating lines. The full line adds fields the request shapes lack, such as
 * the item name, ItemType, ErrorPointer, OA_EntriesID, the register unit data and SequenceNumber.
 * Each line repeats CostCentreFrom and CostCentreTo with their IDs, so a line can carry cost
 * centres beside those on the order header.
 */
namespace OAWebAPI.Models;

public class OrderOfTransferItem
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
    public double? QuantityInRegisterUnit { get; set; }
    public int? ItemType { get; set; }
    public int? ErrorPointer { get; set; }
    public int? OA_EntriesID { get; set; }

    public int? OA_AccountsID { get; set; }
    public string? RegisterParentAccount { get; set; }
    public bool? HasADoubleRegistrationUnit { get; set; }
    public string? RegisterUnit { get; set; }
    public int? OA_StockUnitsIDRegisterUnit { get; set; }

    public string? CostCentreFrom { get; set; }
    public int? OA_CostCentreID { get; set; }
    public string? CostCentreTo { get; set; }
    public int? ToOA_CostCentreID { get; set; }
    public int? SequenceNumber { get; set; }
    public string? Comment { get; set; }
}

/// <summary>
/// Carries no OA_ManagerialEntriesID or DeleteRow, so it cannot refer to or remove an existing
/// line.
/// </summary>
public class OrderOfTransferItemAdd
{
    public string? Code { get; set; }
    public int? OA_ItemsID { get; set; }
    public double? Quantity { get; set; }
    public string? Unit { get; set; }
    public int? OA_StockUnitsID { get; set; }
    public double? Price { get; set; }
    public double? Amount { get; set; }
    public double? QuantityInRegisterUnit { get; set; }

    public int? OA_AccountsID { get; set; }
    public string? RegisterParentAccount { get; set; }

    public string? CostCentreFrom { get; set; }
    public int? OA_CostCentreID { get; set; }
    public string? CostCentreTo { get; set; }
    public int? ToOA_CostCentreID { get; set; }
    public string? Comment { get; set; }
}

/// <summary>
/// Matches OrderOfTransferItemAdd field for field. It also has OA_ManagerialEntriesID, which
/// OrderOfTransferItem carries too, and DeleteRow. Both are nullable, so an omitted DeleteRow stays
/// null rather than false.
/// </summary>
public class OrderOfTransferItemUpdate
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
    public double? QuantityInRegisterUnit { get; set; }

    public int? OA_AccountsID { get; set; }
    public string? RegisterParentAccount { get; set; }

    public string? CostCentreFrom { get; set; }
    public int? OA_CostCentreID { get; set; }
    public string? CostCentreTo { get; set; }
    public int? ToOA_CostCentreID { get; set; }
    public string? Comment { get; set; }
}
