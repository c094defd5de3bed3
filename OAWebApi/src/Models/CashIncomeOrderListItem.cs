/*
 * One cash income order as returned in a list. It carries most fields of the Add and Update bodies
 * plus display names such as Cashier and CorrAccountName, the transaction type, and confirmation
 * and entry-reflection flags. Its TransactionEntry items are held in TransactionEntries.
 */
namespace OAWebAPI.Models
{
    public class CashIncomeOrderListItem
    {
        /// <summary>
        /// Non-nullable, so a missing value reads as 0 rather than null.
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

        public string? Cashier { get; set; }

        public int? CashierID { get; set; }

        public string? CorrAccount { get; set; }

        public string? CorrAccountName { get; set; }

        public string? CostCentreName { get; set; }

        public string? Currency { get; set; }

        public bool? DocumentalConfirm { get; set; }

        public DateTime? DocumentDate { get; set; }

        /// <summary>
        /// An int here, while the Add and Update bodies take DocumentNumber as a string.
        /// </summary>
        public int? DocumentNumber { get; set; }

        public int? Memorial { get; set; }

        public int? OA_AccountsID { get; set; }

        public int? OA_CashflowCategoriesID { get; set; }

        public int? OA_CostCentreID { get; set; }

        public int? OA_CurrenciesID { get; set; }

        public int? OA_StatusID { get; set; }

        public int? OA_TransactionTypesID { get; set; }

        public string? Payer { get; set; }

        public int? PayerID { get; set; }

        public string? PurposeCode { get; set; }

        public bool? ReflectInformationInEntries { get; set; }

        public string? Status { get; set; }

        public List<TransactionEntry> TransactionEntries { get; set; }


        /// <summary>
        /// Gives TransactionEntries an empty list, so callers can add entries to a freshly built
        /// item without a null check.
        /// </summary>
        public CashIncomeOrderListItem()
        {
            TransactionEntries = [];
        }


        ~CashIncomeOrderListItem()
        {
            TransactionEntries = null;
        }
    }
}
