/*
 * Holds one item line of an OrderFromByuer document. It carries the item with quantity, unit,
 * price, amount, VAT and excise, the RS item fields, and the item's sale price in its own currency
 * and unit. It also holds register account and unit data, cost centre, sequence number and
 * comment. Every property is nullable and there is no constructor, so all values start null.
 */
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OAWebAPI.Models
{
    public class OrderFromByuerItem
    {
        public int? OA_ManagerialEntriesID { get; set; }
        public int? OA_TransactionsID { get; set; }
        public string Code { get; set; }
        public string Item { get; set; }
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
        /// <summary>
        /// QuantityInRegisterUnit is stored independently of Quantity, and
        /// HasADoubleRegistrationUnit is not used here to derive it.
        /// </summary>
        public double? QuantityInRegisterUnit { get; set; }
        public int? ItemType { get; set; }
        public string RSItemCode { get; set; }
        public string RSItemName { get; set; }
        public string RSItemUnit { get; set; }
        public int? ErrorPointer { get; set; }        
        public int? ItemVATType { get; set; }
        public int? RSItemVATType { get; set; }
        public double? ItemSalePrice { get; set; }
        public int? ItemSalePriceOA_CurrenciesID { get; set; }
        public string ItemSalePriceCurrency { get; set; }
        public int? ItemSalePriceOA_StockUnitsID { get; set; }
        public string ItemSalePriceUnit { get; set; }
        /// <summary>
        /// Stored beside ItemSalePrice and its currency and unit IDs. This class performs no
        /// conversion into the sale currency or unit.
        /// </summary>
        public double? ItemSalePriceInSaleCurrencyAndUnit {get;set;}
        public int? OA_AccountsID { get; set; }
        public string RegisterParentAccount { get; set; }
        public bool? HasADoubleRegistrationUnit { get; set; }
        public string RegisterUnit { get; set; }
        public int? OA_StockUnitsIDRegisterUnit { get; set; }
        public string CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? SequenceNumber { get; set; }     
        public string Comment { get; set; }
    }
}
