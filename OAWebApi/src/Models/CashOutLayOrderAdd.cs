/*
 * Request body for creating a cash outlay order. It mirrors CashIncomeOrderAdd but names a
 * Receiver instead of a Payer and adds DateAndPlace and Document text. Every field besides Token
 * is nullable, so any of them may be left out.
 */
namespace OAWebAPI.Models
{
    public class CashOutLayOrderAdd
    {
        public string Token { get; set; } = "";

        public double? Amount { get; set; }

        public string? Appendix { get; set; }

        public string? Base { get; set; }

        public string? CashAccountInOtherCurrency { get; set; }

        public int? CashAccountInOtherCurrencyID { get; set; }

        public string? CashAccountInRegisterCurrency { get; set; }

        public int? CashAccountInRegisterCurrencyID { get; set; }

        public string? CashAccountNameInOtherCurrency { get; set; }

        public string? CashAccountNameInRegisterCurrency { get; set; }

        public string? CashflowCategories { get; set; }

        public string? CashflowCategoriesName { get; set; }

        public int? CashierID { get; set; }

        public string? CorrAccount { get; set; }

        public string? CostCentreName { get; set; }

        public string? Currency { get; set; }

        public string? DateAndPlace { get; set; }

        public string? Document { get; set; }

        public DateTime? DocumentDate { get; set; }

        /// <summary>
        /// A string here, while CashOutLayOrderListItem returns DocumentNumber as an int.
        /// </summary>
        public string? DocumentNumber { get; set; }

        public int? Memorial { get; set; }

        public int? OA_AccountsID { get; set; }

        public int? OA_CashflowCategoriesID { get; set; }

        public int? OA_CostCentreID { get; set; }

        public int? OA_CurrenciesID { get; set; }

        public int? OA_StatusID { get; set; }

        public string? PurposeCode { get; set; }

        public string? Receiver { get; set; }

        /// <summary>
        /// The numeric ID travels beside the Receiver text, and nothing in this class keeps the two
        /// consistent.
        /// </summary>
        public int? ReceiverID { get; set; }

        public string? Status { get; set; }

        /// <summary>
        /// Null when omitted, which is distinct from an explicit false.
        /// </summary>
        public bool? CreateAccountingEntries { get; set; }
    }
}
