/*
 * Mirrors ManufacturingExecution property for property except Token, so it describes an execution
 * as a list row without carrying a token. It keeps the same nullable fields and its own BOM list,
 * which the constructor starts empty. Unlike the other execution models it sets no Token default,
 * because it has no Token.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OAWebAPI.Models
{
    public class ManufacturingExecutionListItem
    {
        public int OA_TransactionsID { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public string CostCentreName { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? ExecutionOrderDate { get; set; }
        public int? ExecutionOrderDocumentNumber { get; set; }
        public bool? HasEntries { get; set; }
        public string Name { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_ItemsID { get; set; }
        public int? OA_ManufacturingExecutionOrderID { get; set; }
        public int? OA_ManufacturingPlanningOrderID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public int? OA_TransactionTypesID { get; set; }
        public double? ProducedQuantity { get; set; }
        public string Unit { get; set; }
        public string WorkInProcess_Account { get; set; }
        public int? WorkInProcessOA_AccountsID { get; set; }

        /// <summary>
        /// A fresh item has an empty list here, not null, so a row built without lines still
        /// enumerates as empty.
        /// </summary>
        public List<ManufacturingExecutionBOM> ManufacturingExecutionBOMTable { get; set; }
        public ManufacturingExecutionListItem()
        {
            ManufacturingExecutionBOMTable = new List<ManufacturingExecutionBOM>();
        }
        ~ManufacturingExecutionListItem()
        {
            ManufacturingExecutionBOMTable = null;
        }
    }
}
