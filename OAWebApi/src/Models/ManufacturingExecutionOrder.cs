/*
 * Holds one manufacturing execution order header: date, document number, a total-cost flag, a
 * work-in-process account ID and a comment. It also carries Token, which the constructor starts as
 * an empty string.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OAWebAPI.Models
{
    public class ManufacturingExecutionOrder
    {
        public string Token { get; set; }
        public int OA_ManufacturingExecutionOrdersID { get; set; }
        public DateTime? Date { get; set; }
        public int? DocumentNumber { get; set; }                
        public bool? RedistributeTotalCost { get; set; }
        public int? WorkInProcessOA_AccountsID { get; set; }                                
        public string Comment { get; set; }
        public ManufacturingExecutionOrder()
        {
            Token = "";
        }
    }
}
