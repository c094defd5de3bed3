namespace OAWebAPI.Models
{
	/// <summary>
	/// One address row in an update request.
	/// </summary>
	public class DebitorCreditorAddressUpdate
	{
		/// <summary>
		/// Null ID marks a row to add; a filled ID points at an existing row.
		/// </summary>
		public int? OA_DebitorCreditorAddressesID { get; set; } // <- (ID) -> Only for update existing DebitorCreditorAddresses.
		public bool? DeleteRow { get; set; }                    // <- Only if filled and true, delete row
		public string Address { get; set; }
		public string Comment { get; set; }
		public string City { get; set; }
		public string Zip { get; set; }
		public int? OA_CityID { get; set; }
		public int? OA_CountryID { get; set; }
		public string Country { get; set; }
	}
}
