/*
 * Holds one stored person bank account with its row ID, the person's OA_DebitorCreditorID, the
 * bank's ID, code and name, a Code, a comment and a SequenceNumber.
 */
namespace OAWebAPI.Models
{
    public class PersonBankAccount
    {
        public int? OA_DebitorCreditorBankAccountsID { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
        public int? OA_BanksID { get; set; }
        public string Account { get; set; }
        public string BankCode { get; set; }
        public string BankName { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public int? SequenceNumber { get; set; }
    }
}
