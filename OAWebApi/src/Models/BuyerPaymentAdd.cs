/*
 * Request body for recording a buyer payment split into cash and card amounts and linked to
 * transactions by optional IDs.
 */
namespace OAWebAPI.Models
{
    public class BuyerPaymentAdd
    {
        public string Token { get; set; } = "";

        public int? OA_DebitorCreditorID { get; set; }

        public double? CashAmount { get; set; }

        public double? CardAmount { get; set; }

        public int? SupplyOperationOA_TransactionID { get; set; }

        public string? ManufacturingOA_TransactionsID { get; set; }

        public DateTime? PaymentDate { get; set; }

        public string? Comment { get; set; }

        public int? DocumentNumber { get; set; }

        /// <summary>
        /// Starts as an empty list, so a body that omits terminals still yields a non-null list.
        /// </summary>
        public List<POSTerminal> POSTerminals { get; set; } = [];
    }
}
