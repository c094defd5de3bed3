/*
 * Nullable item input with two cost centres, each given as a name and a key: CostCentreFrom with
 * OA_CostCentreID, and CostCentreTo with ToOA_CostCentreID. It has no currency, rate or price
 * fields.
 */
namespace OAWebAPI.Models
{
    public class GetOrderOfTransferOperationItemAdd
    {

        public string? Token { get; set; } = null;
        public DateTime? DocumentDate { get; set; } = null;
        public string? CostCentreFrom { get; set; } = null;
        public int? OA_CostCentreID { get; set; } = null;
        public string? CostCentreTo { get; set; } = null;
        public int? ToOA_CostCentreID { get; set; } = null;
        public int? OA_ItemsID { get; set; } = null;
        public double? Quantity { get; set; } = null;
        public string? Unit { get; set; } = null;
        public int? OA_StockUnitsID { get; set; } = null;
    }
}
