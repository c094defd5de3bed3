/*
 * Holds one stored organization bank account with its row ID, the nullable bank ID, and the bank's
 * code and name as text.
 */
namespace OAWebAPI.Models
{
    public class OrganizationBankAccount
    {
        public int? OA_DebitorCreditorBankAccountsID { get; set; }
        public int? OA_BanksID { get; set; }
        public string Account { get; set; }
        public string BankCode { get; set; }
        public string BankName { get; set; }
        public string Comment { get; set; }
    }
}
