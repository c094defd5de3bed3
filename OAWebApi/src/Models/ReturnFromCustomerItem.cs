/*
 * Line-item shapes for a customer return: a full row, a row for adding and a row for updating. The
 * add row holds item and unit by code and ID, quantity, price, amount, VAT and excise with their
 * rates, register quantity, account, tax-service item data, cost centre and comment. The update
 * row adds the row's managerial-entry ID and a DeleteRow flag. The full row further adds
 * transaction and entry links, item and VAT types, prime cost, register unit data and a sequence
 * number.
 */
namespace OAWebAPI.Models
{
    public class ReturnFromCustomerItem
    {
        /// <summary>
        /// A plain int key for the row, the same field the update row carries; the other ID links
        /// in this type are nullable.
        /// </summary>
        public int OA_ManagerialEntriesID {get; set;}
        public Int32? OA_TransactionsID { get; set; }
        public string Code { get; set; }
        public string Item  { get; set; }
        public Int32? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public Int32? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public double? VATRate { get; set; }
        public double? VAT { get; set; }
        public double? ExciseRate { get; set; }
        public double? Excise { get; set; }
        public double? QuantityInRegisterUnit { get; set; }
        public int? ItemType { get; set; }
        public double? UnitPrimeCost { get; set; }
        public double? PrimeCost { get; set; }
        public Int32? OA_EntriesID { get; set; }
        public Int32? OA_AccountsID { get; set; }
        public string RegisterParentAccount { get; set; }
        public string RSItemCode { get; set; }
        public string RSItemName { get; set; }
        public string RSItemUnit { get; set; }
        public Int32? ItemVATType { get; set; }
        public Int32? RSItemVATType { get; set; }
        public bool? HasADoubleRegistrationUnit { get; set; }
        public Int32? OA_StockUnitsIDRegisterUnit { get; set; }
        public string RegisterUnit { get; set; }
        public string CostCentre { get; set; }
        public Int32? OA_CostCentreID { get; set; }
        /// <summary>
        /// SequenceNumber appears only on this full row; neither the add nor the update row carries
        /// one.
        /// </summary>
        public Int32? SequenceNumber {get; set;}
        public string Comment { get; set; }
    }

    /// <summary>
    /// Has no row ID of its own. Every field it holds also appears on the full row.
    /// </summary>
    public class ReturnFromCustomerItemAdd
    {
        public string Code { get; set; }
        public Int32? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public Int32? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public double? VATRate { get; set; }
        public double? VAT { get; set; }
        public double? ExciseRate { get; set; }
        public double? Excise { get; set; }
        public double? QuantityInRegisterUnit { get; set; }
        public Int32? OA_AccountsID { get; set; }
        public string RegisterParentAccount { get; set; }
        public string RSItemCode { get; set; }
        public string RSItemName { get; set; }
        public string RSItemUnit { get; set; }
        public Int32? RSItemVATType { get; set; }
        public string CostCentre { get; set; }
        public Int32? OA_CostCentreID { get; set; }
        public string Comment { get; set; }
    }

    public class ReturnFromCustomerItemUpdate
    {
        /// <summary>
        /// Not nullable, so an update row sent without it carries 0.
        /// </summary>
        public int OA_ManagerialEntriesID { get; set; }
        /// <summary>
        /// A nullable flag, so a row can say true, false or leave it unset.
        /// </summary>
        public bool? DeleteRow { get; set; }
        public string Code { get; set; }
        public Int32? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public Int32? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public double? VATRate { get; set; }
        public double? VAT { get; set; }
        public double? ExciseRate { get; set; }
        public double? Excise { get; set; }
        public double? QuantityInRegisterUnit { get; set; }
        public Int32? OA_AccountsID { get; set; }
        public string RegisterParentAccount { get; set; }
        public string RSItemCode { get; set; }
        public string RSItemName { get; set; }
        public string RSItemUnit { get; set; }
        public Int32? RSItemVATType { get; set; }
        public string CostCentre { get; set; }
        public Int32? OA_CostCentreID { get; set; }
        public string Comment { get; set; }
    }
}
