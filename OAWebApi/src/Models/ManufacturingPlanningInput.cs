/*
 * Carries the fields a caller sends for a manufacturing planning. It is a subset of
 * ManufacturingPlanning without orderer, register-unit or VAT-type data, and uses the same
 * ManufacturingPlanningBOM line type. The constructor starts Token and the BOM list empty.
 * OA_ManufacturingPlanningID is not nullable and reads 0 when omitted.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OAWebAPI.Models
{
    public class ManufacturingPlanningInput
    {
        public string Token { get; set; }
        public int OA_ManufacturingPlanningID { get; set; }
        public string Comment { get; set; }
        public int? OA_ItemsID { get; set; }
        public int? OA_ManufacturingPlanningOrderID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public List<ManufacturingPlanningBOM> ManufacturingPlanningBOMTable { get; set; }

        public ManufacturingPlanningInput()
        {
            Token = "";
            ManufacturingPlanningBOMTable = new List<ManufacturingPlanningBOM>();
        }
        ~ManufacturingPlanningInput()
        {
            ManufacturingPlanningBOMTable = null;
        }
    }
}
