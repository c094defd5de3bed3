/*
 * Holds one owner bank account change: every field of OwnerBankAccount plus a nullable DeleteRow
 * flag, with all value fields nullable so an unset value stays null rather than 0.
 */
namespace OAWebAPI.Models
{
    public class OwnerBankAccountUpdate
    {
        public bool? DeleteRow { get; set; }
        public int? OA_OwnerBankAccountsID { get; set; }
        public int? OA_BanksID { get; set; }
        public string Account { get; set; }
        public int? OA_AccountsID { get; set; }
        public string RelatedAccountingAccount { get; set; }
        public string RelatedAccountingName { get; set; }
        public string BankCode { get; set; }
        public string BankName { get; set; }
        public int? SequenceNumber { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public string Currency { get; set; }
    }
}
