/*
 * A cash flow account as listed. No field is nullable, so strings default to empty and numbers to
 * 0.
 */
namespace OAWebAPI.Models
{
    public class CashflowAccountListItem
    {
        public int OA_CashFlowAccountsID { get; set; }

        public string Account { get; set; } = "";

        public string AccountName { get; set; } = "";

        public int OA_AccountsID { get; set; }

        public bool NotMoneyAccount { get; set; }
    }
}
