/*
 * Item input shaped like the byuer order input, but it identifies a receiver by ReceiverCode and
 * ReceiverID instead of a buyer. All fields, Token included, are nullable and start null.
 * Currency, cost centre, sale price type and unit each come as a name beside an integer key, and
 * nothing here checks that the two match.
 */
namespace OAWebAPI.Models
{
    public class GetProformaInvoiceItemAdd
    {
        public string? Token { get; set; } = null;
        public DateTime? DocumentDate { get; set; } = null;
        public string? Currency { get; set; } = null;
        public int? OA_CurrenciesID { get; set; } = null;
        public bool? IsRateFixed { get; set; } = null;
        public double? Rate { get; set; } = null;
        public string? CostCentreName { get; set; } = null;
        public int? OA_CostCentreID { get; set; } = null;
        public string? ReceiverCode { get; set; } = null;
        public int? ReceiverID { get; set; } = null;
        public string? SalePriceType { get; set; } = null;
        public int? OA_SalePriceTypesID { get; set; } = null;
        public int? OA_ItemsID { get; set; } = null;           
        public double? Quantity { get; set; } = null;
        public double? Price { get; set; } = null;
        public string? Unit { get; set; } = null;
        public int? OA_StockUnitsID { get; set; } = null;
    }
}
