/*
 * One line of a write-off document as read back: item code and name, quantity in its own unit and
 * in the register unit, and account, cost centre and expense account as ids with display text,
 * plus row ids, ordering and error fields.
 */
namespace OAWebAPI.Models
{
    public class WriteOffOperationItem
    {
        /// <summary>
        /// Non-nullable, so a line that never had an entry id set reads as 0.
        /// </summary>
        public int OA_ManagerialEntriesID { get; set; }
        public int? OA_TransactionsID { get; set; }
        public string Code { get; set; }
        public string Item { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
        /// <summary>
        /// Held apart from Quantity, so a line can state its amount both in its own unit and in the
        /// register unit named by OA_StockUnitsIDRegisterUnit and RegisterUnit.
        /// </summary>
        public double? QuantityInRegisterUnit { get; set; }
        public int? ItemType { get; set; }
        public int? OA_EntriesID { get; set; }
        public int? OA_AccountsID { get; set; }
        public string RegisterParentAccount { get; set; }
        public int? ErrorPointer { get; set; }
        public bool? HasADoubleRegistrationUnit { get; set; }
        public int? OA_StockUnitsIDRegisterUnit { get; set; }
        public string RegisterUnit { get; set; }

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

        public int? SequenceNumber { get; set; }
        public string Comment { get; set; }


    }
}
