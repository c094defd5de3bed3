/*
 * One inventory line with all of its figures. It holds the recorded StockBalance and the counted
 * ActualStockBalance with their units, plus Excess and Shortage. It also has price and amount, VAT
 * and excise with their rates, and unit and total prime cost. Sale price details, accounts, cost
 * centre, cost unit and counterparty complete the line. OA_ManagerialEntriesID is a plain int that
 * starts at 0. Every other field is nullable and starts null.
 */
namespace OAWebAPI.Models
{
    public class InventoryOperationItem
    {
        public InventoryOperationItem()
        {
            
        }
        /// <summary>
        /// Not nullable, so a line with no id reads as 0; InventoryOperationItemUpdate has a field
        /// of the same name and type.
        /// </summary>
        public int OA_ManagerialEntriesID { get; set; }
        public int? OA_TransactionsID { get; set; }
        public string InventoryNumber { get; set; }
        public int? OA_ItemsID { get; set; }
        public string Code { get; set; }
        public string Item { get; set; }
        /// <summary>
        /// The units for these balances are stored as separate text and id fields, StockBalanceUnit
        /// and OA_StockUnitsIDStockBalance, then ActualStockBalanceUnit and
        /// OA_StockUnitsIDActualStockUnit.
        /// </summary>
        public double? StockBalance { get; set; }
        public string StockBalanceUnit { get; set; }
        public double? ActualStockBalance { get; set; }
        public string ActualStockBalanceUnit { get; set; }
        public double? Excess { get; set; }
        public double? Shortage { get; set; }
        public string IdentityNumber { get; set; }
        public string ResponsiblePerson { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public double? VATRate { get; set; }
        public double? VAT { get; set; }
        public double? ExciseRate { get; set; }
        public double? Excise { get; set; }
        public double? UnitPrimeCost { get; set; }
        public double? PrimeCost { get; set; }
        public string CostCentre { get; set; }
        public string RegisterParentAccount { get; set; }
        public int? ItemType { get; set; }
        public double? QuantityInRegisterUnit { get; set; }
        public int? OA_EntriesID { get; set; }
        public int? OA_AccountsID { get; set; }
        /// <summary>
        /// Error has a field with the same name, but there it is a plain int; here it is nullable
        /// and starts null.
        /// </summary>
        public int? ErrorPointer { get; set; }
        public int? ItemVATType { get; set; }
        public double? ItemSalePrice { get; set; }
        public int? ItemSalePriceOA_CurrenciesID { get; set; }
        public string ItemSalePriceCurrency { get; set; }
        public int? ItemSalePriceOA_StockUnitsID { get; set; }
        public string ItemSalePriceUnit { get; set; }
        /// <summary>
        /// This sits beside ItemSalePrice and its own currency and unit fields, so two sale price
        /// figures can be held per line.
        /// </summary>
        public double? ItemSalePriceInSaleCurrencyAndUnit { get; set; }
        public bool? HasADoubleRegistrationUnit { get; set; }
        public int? OA_StockUnitsIDRegisterUnit { get; set; }
        public string RegisterUnit { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? SequenceNumber { get; set; }
        public int? OA_AccountsIDExpenseAccount { get; set; }
        public string ItemWriteOffExpenseAccount { get; set; }
        public int? OA_StockUnitsIDStockBalance { get; set; }
        public int? OA_StockUnitsIDActualStockUnit { get; set; }
        public double? BalanceStockInActualUnit { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
        public int? DebitorCreditorVATType { get; set; }
        public string Comment { get; set; }
        public int? OA_CostUnitID { get; set; }
        public string CostUnit { get; set; }

    }
}
