/*
 * Carries one line of a buyer order in an update request. Every property is nullable, so a field
 * the client leaves out stays null. Beside the line's own Code, quantity, price and tax values, it
 * holds the RSItem fields, sale price details, and account and cost centre data.
 */
namespace OAWebAPI.Models;

public class OrderFromByuerItemUpdate
{
    /// <summary>
    /// OA_ManagerialEntriesID and DeleteRow are the same pair that OrderOfTransferItemUpdate and
    /// OrderToSupplyerItemUpdate add to their request lines.
    /// </summary>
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

    public string? RSItemCode { get; set; }
    public string? RSItemName { get; set; }
    public string? RSItemUnit { get; set; }
    public int? RSItemVATType { get; set; }

    /// <summary>
    /// ItemSalePrice has its own currency and unit, each given as an ID and as text, apart from
    /// Price and OA_StockUnitsID on the line.
    /// </summary>
    public double? ItemSalePrice { get; set; }
    public int? ItemSalePriceOA_CurrenciesID { get; set; }
    public string? ItemSalePriceCurrency { get; set; }
    public int? ItemSalePriceOA_StockUnitsID { get; set; }
    public string? ItemSalePriceUnit { get; set; }
    public double? ItemSalePriceInSaleCurrencyAndUnit { get; set; }

    public int? OA_AccountsID { get; set; }
    public string? RegisterParentAccount { get; set; }
    public string? CostCentre { get; set; }
    public int? OA_CostCentreID { get; set; }
    public string? Comment { get; set; }
}
