/*
 * Carries the fields a caller sends for a manufacturing execution, a narrower shape than
 * ManufacturingExecution. It has no Code, Name, HasEntries or work-in-process account, but adds
 * OA_ManufacturingDesignID and OA_ManufacturingPlanningID. It reuses ManufacturingExecutionBOM for
 * its lines. The constructor starts Token as an empty string and the BOM list as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OAWebAPI.Models
{
    public class ManufacturingExecutionInput
    {
        public string Token { get; set; }
        /// <summary>
        /// Not nullable, so an omitted value reads as 0 rather than null.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        public string Comment { get; set; }
        public string CostCentreName { get; set; }
        public DateTime? Date { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_ManufacturingDesignID { get; set; }
        public int? OA_ManufacturingPlanningID { get; set; }
        public int? OA_ItemsID { get; set; }
        public int? OA_ManufacturingExecutionOrderID { get; set; }
        public int? OA_ManufacturingPlanningOrderID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public int? OA_TransactionTypesID { get; set; }
        public double? ProducedQuantity { get; set; }        
        public string Unit { get; set; }
        public List<ManufacturingExecutionBOM> ManufacturingExecutionBOMTable { get; set; }
        public ManufacturingExecutionInput()
        {
            Token = "";
            ManufacturingExecutionBOMTable = new List<ManufacturingExecutionBOM>();
        }
        ~ManufacturingExecutionInput()
        {
            ManufacturingExecutionBOMTable = null;
        }
    }
}
