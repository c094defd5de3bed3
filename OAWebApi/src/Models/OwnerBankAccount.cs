/*
 * Holds one owner bank account with its row ID and bank, a linked accounting account given as
 * OA_AccountsID plus RelatedAccountingAccount and RelatedAccountingName text, a SequenceNumber,
 * and the currency as both ID and text.
 */
namespace OAWebAPI.Models
{
    public class OwnerBankAccount
    {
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
