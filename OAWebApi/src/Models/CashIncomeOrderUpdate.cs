/*
 * Request body for changing an existing cash income order. OA_TransactionsID selects the order,
 * and the nullable fields, the same set as CashIncomeOrderAdd, carry the new values.
 */
namespace OAWebAPI.Models
{
    public class CashIncomeOrderUpdate
    {
        public string Token { get; set; } = "";

        /// <summary>
        /// Non-nullable, so if the body omits it, it deserializes as 0 rather than null.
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

        public DateTime? DocumentDate { get; set; }

        /// <summary>
        /// A string, matching the Add body, while list items report DocumentNumber as an int.
        /// </summary>
        public string? DocumentNumber { get; set; }

        public int? Memorial { get; set; }

        public int? OA_AccountsID { get; set; }

        public int? OA_CashflowCategoriesID { get; set; }

        public int? OA_CostCentreID { get; set; }

        public int? OA_CurrenciesID { get; set; }

        public int? OA_StatusID { get; set; }

        public string? Payer { get; set; }

        public int? PayerID { get; set; }

        public string? PurposeCode { get; set; }

        public string? Status { get; set; }

        /// <summary>
        /// Null when left out, which can be told apart from an explicit false.
        /// </summary>
        public bool? CreateAccountingEntries { get; set; }
    }
}
