namespace OAWebAPI.Models
{
	/// <summary>
	/// One bank account row in an update request.
	/// </summary>
	public class DebitorCreditorBankAccountUpdate
	{
		/// <summary>
		/// Null ID marks a new row; a filled ID targets an existing one.
		/// </summary>
		public int? OA_DebitorCreditorBankAccountsID { get; set; } // <- (ID) -> Only for update existing DebitorCreditorBankAccounts.
		public bool? DeleteRow { get; set; }                       // <- Only if filled and true, delete row
		public int? OA_BanksID { get; set; }
		public string Account { get; set; }
		public string BankCode { get; set; }
		public string BankName { get; set; }
		public string Comment { get; set; }
	}
}
