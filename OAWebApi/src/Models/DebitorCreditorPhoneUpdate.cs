namespace OAWebAPI.Models
{
	/// <summary>
	/// One phone row in an update request.
	/// </summary>
	public class DebitorCreditorPhoneUpdate
	{
		/// <summary>
		/// Null ID adds a row; a filled ID targets an existing row.
		/// </summary>
		public int? OA_DebitorCreditorPhonesID { get; set; } // <- (ID) -> Only for update existing DebitorCreditorPhones.
		public bool? DeleteRow { get; set; }                 // <- Only if filled and true, delete row
		public string Phone { get; set; }
		public string Comment { get; set; }
	}
}
