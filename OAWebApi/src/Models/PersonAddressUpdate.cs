/*
 * Holds one address change for a person: its row ID, a nullable DeleteRow flag and the address
 * fields, each of which may be left null.
 */
namespace OAWebAPI.Models
{
    public class PersonAddressUpdate
    {
        public int? OA_DebitorCreditorAddressesID { get; set; }
        public bool? DeleteRow { get; set; }
        public string Address { get; set; }
        public string Comment { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public int? OA_CityID { get; set; }
        public int? OA_CountryID { get; set; }
        public string Country { get; set; }
    }
}
