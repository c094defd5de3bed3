/*
 * Holds one bank account change for a person: its row ID, a nullable DeleteRow flag, and the
 * account and bank fields.
 */
namespace OAWebAPI.Models
{
    public class PersonBankAccountUpdate
    {
        public int? OA_DebitorCreditorBankAccountsID { get; set; }
        public bool? DeleteRow { get; set; }
        public int? OA_BanksID { get; set; }
        public string Account { get; set; }
        public string BankCode { get; set; }
        public string BankName { get; set; }
        public string Comment { get; set; }
    }
}
