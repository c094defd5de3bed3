/*
 * A cost centre as listed, with the same links as CostCentreAdd. No field is nullable, so absent
 * strings read as empty and absent IDs, CostCentreParentID included, read as 0. References must
 * use the class name CostCentreListitem, spelled with a lowercase i.
 */
namespace OAWebAPI.Models
{
    public class CostCentreListitem
    {
        public int OA_CostCentreID { get; set; }

        public string Address { get; set; } = "";

        public string CityName { get; set; } = "";

        public string CostCentreComment { get; set; } = "";

        public string CostCentreGroup { get; set; } = "";

        public int CostCentreGroupID { get; set; }

        public string CostCentreName { get; set; } = "";

        public int CostCentreParentID { get; set; }

        public int OA_CityID { get; set; }

        public int OA_SalePriceTypesID { get; set; }

        public string ParentCostCentre { get; set; }  = "";

        public string SalePriceType { get; set; } = "";

        public string Zip { get; set; } = "";
    }
}
