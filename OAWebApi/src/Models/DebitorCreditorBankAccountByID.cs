/*
 * Existing bank account row keyed by OA_DebitorCreditorBankAccountsID; it adds BankName, which the
 * Add shape lacks.
 */
namespace OAWebAPI.Models
{
	public class DebitorCreditorBankAccountByID
	{
		public int? OA_DebitorCreditorBankAccountsID { get; set; }
		public int? OA_BanksID { get; set; }
		public string Account { get; set; }
		public string BankCode { get; set; }
		public string BankName { get; set; }
		public string Comment { get; set; }
	}
}
