/*
 * Holds the values for adding a proforma invoice line: item, quantity, unit, price, amount, VAT,
 * excise, cost centre and comment. It has no row, transaction or SequenceNumber fields and none of
 * the item detail fields that ProformaInvoiceItem carries.
 */
namespace OAWebAPI.Models
{
    public class ProformaInvoiceItemAdd
    {        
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
