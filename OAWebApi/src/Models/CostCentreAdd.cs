/*
 * Request body for adding a cost centre. It holds a name, comment, address and zip, plus links to
 * a group, a parent centre, a city and a sale price type, each given both by ID and by name. Every
 * field besides Token is nullable.
 */
namespace OAWebAPI.Models
{
    public class CostCentreAdd
    {
        public string Token { get; set; } = "";

        public string? Address { get; set; }

        public string? CityName { get; set; }

        public string? CostCentreComment { get; set; }

        public string? CostCentreGroup { get; set; }

        public int? CostCentreGroupID { get; set; }

        public string? CostCentreName { get; set; }

        public int? CostCentreParentID { get; set; }

        public int? OA_CityID { get; set; }

        public int? OA_SalePriceTypesID { get; set; }

        public string? ParentCostCentre { get; set; }

        public string? SalePriceType { get; set; }

        public string? Zip { get; set; }
    }
}
