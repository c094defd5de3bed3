/*
 * The list-row form of ManufacturingExecutionOrder, without Token. Its value fields are not
 * nullable, so missing values read as 0, false or DateTime.MinValue, and the constructor starts
 * Comment empty.
 */
using System;

namespace OAWebAPI.Models
{
    public class ManufacturingExecutionOrdersListItem
    {
        public int OA_ManufacturingExecutionOrdersID { get; set; }
        public DateTime Date { get; set; }
        public int DocumentNumber { get; set; }
        public bool RedistributeTotalCost { get; set; }        
        public int WorkInProcessOA_AccountsID { get; set; }      
        public string Comment { get; set; }

        public ManufacturingExecutionOrdersListItem()
        {
            Comment = "";
        }
    }
}
