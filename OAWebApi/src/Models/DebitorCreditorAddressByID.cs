/*
 * Address row as held in DebitorCreditorListItem, keyed by OA_DebitorCreditorAddressesID, with the
 * same other fields as DebitorCreditorAddressAdd.
 */
namespace OAWebAPI.Models
{
	public class DebitorCreditorAddressByID
	{
		public int? OA_DebitorCreditorAddressesID { get; set; }
		public string Address { get; set; }
		public string Comment { get; set; }
		public string City { get; set; }
		public string Zip { get; set; }
		public int? OA_CityID { get; set; }
		public int? OA_CountryID { get; set; }
		public string Country { get; set; }
	}
}
