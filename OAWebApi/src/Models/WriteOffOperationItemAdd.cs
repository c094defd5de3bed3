/*
 * One line of a new write-off document: item, quantity and unit, accounts, cost centre, expense
 * account and comment, without the row ids, item name, error fields or sequence number that
 * WriteOffOperationItem carries.
 */
namespace OAWebAPI.Models
{
    public class WriteOffOperationItemAdd
    {
        public string Code { get; set; }
        public int? OA_ItemsID { get; set; }
        /// <summary>
        /// Nullable, so an omitted quantity is null, not 0.
        /// </summary>
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? QuantityInRegisterUnit { get; set; }
        public int? OA_AccountsID { get; set; }
        public string RegisterParentAccount { get; set; }

        /// <summary>
        /// ID Центра затрат
        /// </summary>
        public int? OA_CostCentreID { get; set; }
        public string CostCentre { get; set; }

        /// <summary>
        /// ID Счет(Статья) расходов
        /// </summary>
        public int? OA_AccountsIDExpenseAccount { get; set; }
        public string ItemWriteOffExpenseAccount { get; set; }

        public string Comment { get; set; }


    }
}
