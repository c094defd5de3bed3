/*
 * Request body for creating a cash income order. Every field besides Token is nullable, so a
 * sender can leave out any value it lacks. Accounts appear both as code strings and as numeric
 * IDs, and cash accounts come in register-currency and other-currency pairs.
 */
namespace OAWebAPI.Models
{
    public class CashIncomeOrderAdd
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

        public DateTime? DocumentDate { get; set; }

        /// <summary>
        /// A string here, but an int? in CashIncomeOrderListItem.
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
        /// Nullable, so an omitted flag arrives as null rather than false.
        /// </summary>
        public bool? CreateAccountingEntries { get; set; }
    }
}
