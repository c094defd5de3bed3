/*
 * Carries one manufacturing planning record: the planned item and quantity, orderer details,
 * stock-unit data and its ManufacturingPlanningBOM lines. Value fields are nullable except
 * OA_ManufacturingPlanningID, which defaults to 0. The constructor sets Token to an empty string
 * and the BOM list to an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OAWebAPI.Models
{
    public class ManufacturingPlanning
    {
        public string Token { get; set; }
        public int OA_ManufacturingPlanningID { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public string Name { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
        public int? OA_ItemsID { get; set; }
        public int? OA_ManufacturingPlanningOrderID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public int? OA_StockUnitsIDItem { get; set; }
        public DateTime? OrderDate { get; set; }
        public string Orderer { get; set; }
        public string OrdererCode { get; set; }
        public int? OrdererVATType { get; set; }
        public int? OrderNumber { get; set; }
        public int? OwnerVATType { get; set; }
        /// <summary>
        /// Nothing here keeps Quantity, QuantityInRegisterUnit and StockRegisterRate consistent
        /// with one another, so each must be filled on its own.
        /// </summary>
        public double? Quantity { get; set; }
        public double? QuantityInRegisterUnit { get; set; }
        public string RegisterUnit { get; set; }
        public double? StockRegisterRate { get; set; }
        public string Unit { get; set; }
        public List<ManufacturingPlanningBOM> ManufacturingPlanningBOMTable { get; set; }

        public ManufacturingPlanning()
        {
            Token = "";
            ManufacturingPlanningBOMTable = new List<ManufacturingPlanningBOM>();
        }
        ~ManufacturingPlanning()
        {
            ManufacturingPlanningBOMTable = null;
        }
    }
}
