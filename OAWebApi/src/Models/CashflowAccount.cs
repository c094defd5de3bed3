/*
 * Request body for one cash flow account, tying an Account code and name to OA_AccountsID with a
 * NotMoneyAccount flag; every field but the key is nullable.
 */
namespace OAWebAPI.Models
{
    public class CashflowAccount
    {
        public string Token { get; set; } = "";

        public int OA_CashFlowAccountsID { get; set; }

        public string? Account { get; set; }

        public string? AccountName { get; set; }

        public int? OA_AccountsID { get; set; }

        public bool? NotMoneyAccount { get; set; }
    }
}
