/*
 * Request body for editing a cost centre. OA_CostCentreID selects it, and the nullable fields
 * match CostCentreAdd: name, comment, address, zip, and the group, parent, city and sale price
 * type links given by ID and by name.
 */
namespace OAWebAPI.Models
{
    public class CostCentreUpdate
    {
        public string Token { get; set; } = "";

        public int OA_CostCentreID { get; set; }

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
