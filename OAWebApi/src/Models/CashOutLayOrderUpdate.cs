/*
 * Request body for changing an existing cash outlay order. OA_TransactionsID picks the order, and
 * the nullable fields, matching CashOutLayOrderAdd, carry the new values.
 */
namespace OAWebAPI.Models
{
    public class CashOutLayOrderUpdate
    {
        public string Token { get; set; } = "";

        /// <summary>
        /// Non-nullable, so omitting it from the body yields 0, not null.
        /// </summary>
        public int OA_TransactionsID { get; set; }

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
        /// A string, as in the Add body, while list items report DocumentNumber as an int.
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
        /// Sent beside the Receiver text; this class does not check that the two match.
        /// </summary>
        public int? ReceiverID { get; set; }

        public string? Status { get; set; }

        /// <summary>
        /// Null when omitted, which differs from an explicit false.
        /// </summary>
        public bool? CreateAccountingEntries { get; set; }
    }
}
