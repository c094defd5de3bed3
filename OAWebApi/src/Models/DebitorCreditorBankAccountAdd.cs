/*
 * One bank account to attach to a new debitor/creditor; it carries no row ID.
 */
namespace OAWebAPI.Models
{
	public class DebitorCreditorBankAccountAdd
	{
		public int? OA_BanksID { get; set; }
		public string Account { get; set; }
		public string BankCode { get; set; }
		public string Comment { get; set; }
	}
}
