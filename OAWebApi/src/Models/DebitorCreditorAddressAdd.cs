/*
 * One address to attach to a new debitor/creditor; unlike DebitorCreditorAddressByID, it has no ID
 * field.
 */
namespace OAWebAPI.Models
{
	public class DebitorCreditorAddressAdd
	{
		public string Address { get; set; }
		public string Comment { get; set; }
		public string City { get; set; }
		public string Zip { get; set; }
		public int? OA_CityID { get; set; }
		public int? OA_CountryID { get; set; }
		public string Country { get; set; }
	}
}
