/*
 * Holds one bill-of-materials line, used in the execution models' ManufacturingExecutionBOMTable
 * lists. Every property is nullable and there is no constructor, so a new line starts with every
 * value null, strings included.
 */
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OAWebAPI.Models
{
    public class ManufacturingExecutionBOM
    {        
        public int? OA_ManagerialEntriesID { get; set; }
        public int? OA_TransactionsID { get; set; }
        public int? OA_ItemsID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string Code { get; set; }
        public string Unit { get; set; }
        public string CostCentreName { get; set; }
        public int? SequenceNumber { get; set; }
        public int? ItemType { get; set; }
        public string MaterialName { get; set; }
        /// <summary>
        /// UsedQuantity and QuantityForOneProduct are stored independently, and nothing here
        /// derives one from the other.
        /// </summary>
        public double? UsedQuantity { get; set; }
        public double? QuantityForOneProduct { get; set; }
        public int? OA_CostDriverID { get; set; }
        public string CostDriver { get; set; }
        public int? MaterialOA_AccountsID { get; set; }
        public string MaterialParentAccount { get; set; }
        public int? OA_EntriesID { get; set; }
    }
}
