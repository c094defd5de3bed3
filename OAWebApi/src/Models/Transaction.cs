/*
 * Transaction shapes: a token-and-ID request that picks one transaction, a full entry row, and an
 * entry row for adding. The imported namespace supplies AmountCalculationTypeENUM, which only the
 * full row uses; the add row takes that field as a plain nullable int. In the full row every value
 * type is non-nullable. The add row makes them nullable, so omitted fields stay null.
 */
using OA_BusinessObject;

namespace OAWebAPI.Models
{

    /// <summary>
    /// The constructor defaults Token to an empty string, and OA_TransactionsID reads as 0 when
    /// unset.
    /// </summary>
    public class Transaction
    {
        public Transaction()
        {
            this.Token = "";
        }
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
    }

    /// <summary>
    /// Full entry row. Each numeric and boolean field is non-nullable, so an unset value reads as 0
    /// or false. The strings have no initializer, so they start as null.
    /// </summary>
    public class TransactionEntry
    {
        public int OA_EntriesID { get; set; }
        public int OA_TransactionsID { get; set; }
        public string Account { get; set; }
        public string AccountName { get; set; }
        /// <summary>
        /// Debit and credit appear side by side for amount, quantity, both equivalent sets, stock
        /// and available stock.
        /// </summary>
        public double DebitAmount { get; set; }
        public double CreditAmount { get; set; }
        public string Currency { get; set; }
        public double DebitQuantity { get; set; }
        public double CreditQuantity { get; set; }
        public string Unit { get; set; }
        public string CostCentre { get; set; }
        public string CostUnit { get; set; }
        /// <summary>
        /// Typed as the enum here but as int? in TransactionEntryAdd. An int cast into this enum is
        /// not checked against its named members.
        /// </summary>
        public AmountCalculationTypeENUM AmountCalculationType { get; set; }
        public string Comment { get; set; }
        public string CashFlow { get; set; }
        public int Memorial { get; set; }
        public double Rate { get; set; }
        public double DebitEquivalent { get; set; }
        public double CreditEquivalent { get; set; }
        /// <summary>
        /// Rate2 with DebitEquivalent2 and CreditEquivalent2 forms a second rate-and-equivalent set
        /// next to Rate, DebitEquivalent and CreditEquivalent.
        /// </summary>
        public double Rate2 { get; set; }
        public double DebitEquivalent2 { get; set; }
        public double CreditEquivalent2 { get; set; }
        public double StockRegisterRate { get; set; }
        public double DebitStock { get; set; }
        public double CreditStock { get; set; }
        public double DebitStockAvailable { get; set; }
        public double CreditStockAvailable { get; set; }
        public bool IsRateFixed { get; set; }
        public bool InternalTurnover { get; set; }
        public int ActionInCaseDisbalance { get; set; }
        public int SequenceNumber { get; set; }
        public bool AccountNonBalance { get; set; }
        public int OA_AccountsID { get; set; }
        public bool MainEntry { get; set; }
        public int MainEntryID { get; set; }
        public int OA_CashflowCategoriesID { get; set; }
        public int OA_CurrenciesID { get; set; }
        public int OA_CostCentreID { get; set; }
        public int OA_CostUnitID { get; set; }
        public int OA_StockUnitsID { get; set; }
        public bool AccountLeaf { get; set; }
        public bool AccountClose { get; set; }
        public int AccountType { get; set; }
        public int OA_DebitorCreditorID { get; set; }
        public bool IsPerson { get; set; }
        public int OA_ItemsID { get; set; }
        public int ItemType { get; set; }
        public int OA_StockUnitsIDRegisterUnit { get; set; }
        public string RegisterUnit { get; set; }
        public bool HasADoubleRegistrationUnit { get; set; }
        public int AccountCategory { get; set; }
        public int AccountWriteOffmethod { get; set; }
        public int RelatedOA_EntriesID { get; set; }
        public int RelatedSequenceNumber { get; set; }
        public bool TransferWithinCostCentreGroup { get; set; }
        public int OA_CostCentreGroupID { get; set; }
        public int CorrOA_AccountsID { get; set; }
        public string CorrespondentAccount { get; set; }
        public bool IsReverseEntry { get; set; }
        public int RelatedOA_TransactionsID { get; set; }
        public string RelatedDocumentNumber { get; set; }
    }
    /// <summary>
    /// Add row: value fields are nullable, so omitted ones stay null. It has no OA_EntriesID or
    /// OA_TransactionsID, and it lacks the account-detail, item, available-stock and reverse-entry
    /// fields of the full row, keeping RelatedOA_EntriesID as its only related-entry field.
    /// </summary>
    public class TransactionEntryAdd
    {
        public bool?  MainEntry { get; set; }
        public string Account { get; set; }
        public double? DebitAmount { get; set; }
        public double? CreditAmount { get; set; }
        public string Currency { get; set; }
        public double? DebitQuantity { get; set; }
        public double? CreditQuantity { get; set; }
        public string Unit { get; set; }
        public string CostCentre { get; set; }
        public string CostUnit { get; set; }
        /// <summary>
        /// A plain int? rather than AmountCalculationTypeENUM, so any number is accepted here.
        /// </summary>
        public int? AmountCalculationType { get; set; }
        public string Comment { get; set; }
        public string CashFlow { get; set; }
        public int? Memorial { get; set; }
        public double? Rate { get; set; }
        public bool? IsRateFixed { get; set; }
        public double? DebitEquivalent { get; set; }
        public double? CreditEquivalent { get; set; }
        public double? Rate2 { get; set; }
        public double? DebitEquivalent2 { get; set; }
        public double? CreditEquivalent2 { get; set; }
        public double? StockRegisterRate { get; set; }
        public double? DebitStock { get; set; }
        public double? CreditStock { get; set; }
        public bool? InternalTurnover { get; set; }
        public int? ActionInCaseDisbalance { get; set; }
        public int? OA_AccountsID { get; set; }
        public int? OA_CashflowCategoriesID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CostUnitID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public int? RelatedOA_EntriesID { get; set; }
   }
}
