/*
 * One returned line: item id, quantity, price and unit as a name or as OA_StockUnitsID.
 */
namespace OAWebAPI.Models
{
    public class GetReturnFromCustomerOperationItemsInfoItem
    {
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public double? Price { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
    }
}
