/*
 * One cash outlay order as returned in a list. It carries the fields of the Add and Update bodies
 * plus display names such as Cashier and CorrAccountName, the transaction type, and confirmation
 * and entry-reflection flags. Its accounting lines are held in TransactionEntries.
 */
namespace OAWebAPI.Models
{
    public class CashOutLayOrderListItem
    {
        /// <summary>
        /// Non-nullable, so a missing value reads as 0 rather than null.
        /// </summary>
        public int OA_TransactionsID { get; set; }

        public double? Amount { get; set; }

        // Основание
        public string? Appendix { get; set; }

        // Приложение к
        public string? Base { get; set; }

        // Корресп счет(в валюте)
        public string? CashAccountInOtherCurrency { get; set; }

        // Корресп счет(в валюте) (ИД)
        public int? CashAccountInOtherCurrencyID { get; set; }

        // Корресп счет(в валюте регистра)
        public string? CashAccountInRegisterCurrency { get; set; }

        // Корресп счет(в валюте регистра) (ИД)
        public int? CashAccountInRegisterCurrencyID { get; set; }

        // Корресп счет(наименование)(в валюте)
        public string? CashAccountNameInOtherCurrency { get; set; }

        // Корресп счет(наименование)(в валюте регистра)
        public string? CashAccountNameInRegisterCurrency { get; set; }

        // Статьи ДДС
        public string? CashflowCategories { get; set; }

        // Статьи ДДС наименования
        public string? CashflowCategoriesName { get; set; }

        // Кассир
        public string? Cashier { get; set; }

        // Кассир (ИД)
        public int? CashierID { get; set; }

        // Счет
        public string? CorrAccount { get; set; }

        // Счет (наименование)
        public string? CorrAccountName { get; set; }

        public string? CostCentreName { get; set; }

        public string? Currency { get; set; }

        // Дата и место составления
        public string? DateAndPlace { get; set; }

        // Бланк
        public string? Document { get; set; }

        public bool? DocumentalConfirm { get; set; }

        public DateTime? DocumentDate { get; set; }

        /// <summary>
        /// An int, while the Add and Update bodies accept DocumentNumber as a string.
        /// </summary>
        public int? DocumentNumber { get; set; }

        public int? Memorial { get; set; }

        public int? OA_AccountsID { get; set; }

        public int? OA_CashflowCategoriesID { get; set; }

        public int? OA_CostCentreID { get; set; }

        public int? OA_CurrenciesID { get; set; }

        public int? OA_StatusID { get; set; }

        public int? OA_TransactionTypesID { get; set; }

        // Назначение код
        public string? PurposeCode { get; set; }

        /// <summary>
        /// Display text of the receiver; ReceiverID below holds its numeric ID.
        /// </summary>
        public string? Receiver { get; set; }

        public int? ReceiverID { get; set; }

        /// <summary>
        /// A nullable flag, so a list item may report neither true nor false.
        /// </summary>
        public bool? ReflectInformationInEntries { get; set; }

        public string? Status { get; set; }

        /// <summary>
        /// Not null on a fresh instance because the constructor assigns an empty list, though the
        /// public setter can still replace it.
        /// </summary>
        public List<TransactionEntry> TransactionEntries { get; set; }


        /// <summary>
        /// Initializes TransactionEntries so code filling the list can call Add right away.
        /// </summary>
        public CashOutLayOrderListItem()
        {
            TransactionEntries = [];
        }


        ~CashOutLayOrderListItem()
        {
            TransactionEntries = null;
        }
    }
}
