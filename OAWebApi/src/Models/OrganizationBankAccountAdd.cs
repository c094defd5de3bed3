/*
 * Holds one bank account to add for an organization; it carries no row ID and no bank name.
 */
namespace OAWebAPI.Models
{
    public class OrganizationBankAccountAdd
    {
        public int? OA_BanksID { get; set; }
        public string Account { get; set; }
        public string BankCode { get; set; }
        public string Comment { get; set; }
    }
}
