/*
 * Carries one manufacturing execution record: its header fields plus a list of
 * ManufacturingExecutionBOM lines. Nullable value fields let an unset value stay null instead of
 * reading as zero or a default date. OA_TransactionsID is not nullable, so it reads 0 when unset.
 * The constructor sets Token to an empty string and the BOM list to an empty, non-null list, so
 * lines can be added at once.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OAWebAPI.Models
{
    public class ManufacturingExecution
    {
        public string Token { get; set; }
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
        /// Lines are kept in list order. Nothing here sets their SequenceNumber or ties their
        /// OA_TransactionsID to this record's.
        /// </summary>
        public List<ManufacturingExecutionBOM> ManufacturingExecutionBOMTable { get; set; }
        public ManufacturingExecution()
        {
            Token = "";
            ManufacturingExecutionBOMTable = new List<ManufacturingExecutionBOM>();
        }
        ~ManufacturingExecution()
        {
            ManufacturingExecutionBOMTable = null;
        }
    }
}
