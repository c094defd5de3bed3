/*
 * Holds one manufacturing planning order header with its date, document number,
 * OA_DebitorCreditorID, orderer code and comment. Token starts as an empty string,
 * OA_ManufacturingPlanningOrdersID as 0, and the nullable fields as null.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;


namespace OAWebAPI.Models
{
    public class ManufacturingPlanningOrder
    {
        public string Token { get; set; }
        public string Comment { get; set; }
        public int OA_ManufacturingPlanningOrdersID { get; set; }
        public DateTime? Date { get; set; }
        public int? DocumentNumber { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
        public string OrdererCode { get; set; }
        public ManufacturingPlanningOrder()
        {
            Token = "";
        }
    }
}
