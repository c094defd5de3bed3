/*
 * The list-row form of ManufacturingPlanningOrder, without Token but with the Orderer name. Its
 * numbers and date are not nullable, so missing values read as 0 or DateTime.MinValue. The
 * constructor sets all three strings to empty, so none starts null.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;


namespace OAWebAPI.Models
{
    public class ManufacturingPlanningOrderListItem
    {
        public string Comment { get; set; }
        public int OA_ManufacturingPlanningOrdersID { get; set; }
        public DateTime Date { get; set; }
        public int DocumentNumber { get; set; }
        public int OA_DebitorCreditorID { get; set; }
        public string Orderer { get; set; }
        public string OrdererCode { get; set; }
        public ManufacturingPlanningOrderListItem()
        {
            Comment = "";            
            Orderer = "";
            OrdererCode = "";
        }
    }
}
