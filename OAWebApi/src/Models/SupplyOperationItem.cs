/*
 * Line-item shapes for supply operations, one per use: a full row as carried by the full-edit and
 * list shapes, a row for adding and a row for updating. The add row is a strict subset of the full
 * row. It drops the row, transaction and entry IDs, the item name, ErrorPointer, ItemVATType,
 * ItemType, SequenceNumber, and the register-unit and sale-price currency and unit fields. The
 * update row is the add row plus OA_ManagerialEntriesID and DeleteRow. None of the classes has a
 * constructor, so every field starts at its type default.
 */
namespace OAWebAPI.Models
{
    /// <summary>
    /// Full row. OA_ManagerialEntriesID is a plain int, and Item is a non-nullable string with no
    /// initializer, so an unset row has ID 0 and a null Item despite the annotation.
    /// </summary>
    public class SupplyOperationItem
    {
        public int OA_ManagerialEntriesID { get; set; }
        public int? OA_TransactionsID { get; set; }
        public string? Code { get; set; }
        public string Item { get; set; }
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
        /// <summary>
        /// QuantityInRegisterUnit belongs with the register-unit fields further down
        /// (HasADoubleRegistrationUnit, OA_StockUnitsIDRegisterUnit, RegisterUnit), and only this
        /// full row has those companions.
        /// </summary>
        public double? QuantityInRegisterUnit { get; set; }
        public string? RSItemCode { get; set; }
        public string? RSItemName { get; set; }
        public string? RSItemUnit { get; set; }
        public int? OA_AccountsID { get; set; }
        public int? OA_EntriesID { get; set; }
        public string? RegisterParentAccount { get; set; }
        public int? ErrorPointer { get; set; }
        public int? ItemVATType { get; set; }
        public int? RSItemVATType { get; set; }
        public bool? FreeSupply { get; set; }
        /// <summary>
        /// Sale price appears here in three forms: the raw ItemSalePrice, its currency and unit
        /// pairs, and ItemSalePriceInSaleCurrencyAndUnit. The add and update rows carry only
        /// ItemSalePrice.
        /// </summary>
        public double? ItemSalePrice { get; set; }
        public int? ItemSalePriceOA_CurrenciesID { get; set; }
        public string? ItemSalePriceCurrency { get; set; }
        public int? ItemSalePriceOA_StockUnitsID { get; set; }
        public string? ItemSalePriceUnit { get; set; }
        public double? ItemSalePriceInSaleCurrencyAndUnit { get; set; }
        public bool? HasADoubleRegistrationUnit { get; set; }
        public int? OA_StockUnitsIDRegisterUnit { get; set; }
        public string? RegisterUnit { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? CostCentre { get; set; }
        public int? OA_AccountsIDExpenseAccount { get; set; }
        public string? ItemWriteOffExpenseAccount { get; set; }
        public int? ItemType { get; set; }
        public int? SequenceNumber { get; set; }
        public string? Comment { get; set; }

    }
    /// <summary>
    /// Add row: with no row ID, each element describes a new row. Every field is nullable, so any
    /// field may be left out.
    /// </summary>
    public class SupplyOperationItemAdd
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
        public string? RSItemCode { get; set; }
        public string? RSItemName { get; set; }
        public string? RSItemUnit { get; set; }
        public int? OA_AccountsID { get; set; }
        public string? RegisterParentAccount { get; set; }
        public int? RSItemVATType { get; set; }
        public bool? FreeSupply { get; set; }
        public double? ItemSalePrice { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? CostCentre { get; set; }
        public int? OA_AccountsIDExpenseAccount { get; set; }
        public string? ItemWriteOffExpenseAccount { get; set; }
        public string? Comment { get; set; }

    }
    /// <summary>
    /// Update row: same fields as the add row plus a row key and a delete flag.
    /// </summary>
    public class SupplyOperationItemUpdate
    {
        /// <summary>
        /// Names the existing row. Being a plain int, an omitted value reads as 0 rather than null.
        /// </summary>
        public int OA_ManagerialEntriesID { get; set; }
        /// <summary>
        /// A nullable flag, so it can be true, false or absent.
        /// </summary>
        public bool? DeleteRow { get;set; }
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
        public string? RSItemCode { get; set; }
        public string? RSItemName { get; set; }
        public string? RSItemUnit { get; set; }
        public int? OA_AccountsID { get; set; }
        public string? RegisterParentAccount { get; set; }
        public int? RSItemVATType { get; set; }
        public bool? FreeSupply { get; set; }
        public double? ItemSalePrice { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? CostCentre { get; set; }
        public int? OA_AccountsIDExpenseAccount { get; set; }
        public string? ItemWriteOffExpenseAccount { get; set; }
        public string? Comment { get; set; }

    }
}
