/*
 * Holds one proforma invoice line change: the same fields as ProformaInvoiceItemAdd, plus a
 * nullable OA_ManagerialEntriesID and a nullable DeleteRow flag.
 */
namespace OAWebAPI.Models
{
    public class ProformaInvoiceItemUpdate
    {
        public int? OA_ManagerialEntriesID { get; set; }        
        /// <summary>
        /// DeleteRow is a bool?, so a row change can carry true, false or no value.
        /// </summary>
        public bool? DeleteRow { get; set; }
        public string Code { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public double? VATRate { get; set; }
        public double? VAT { get; set; }
        public double? ExciseRate { get; set; }
        public double? Excise { get; set; }
        public double? QuantityInRegisterUnit { get; set; }        
        public string CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string Comment { get; set; }
    }
}
