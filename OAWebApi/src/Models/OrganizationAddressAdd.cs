/*
 * Holds one address to add for an organization; it has no row ID, only an optional SequenceNumber,
 * and city and country as names and nullable IDs.
 */
namespace OAWebAPI.Models
{
    public class OrganizationAddressAdd
    {
        public string Address { get; set; }
        public string Comment { get; set; }
        public int? SequenceNumber { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public int? OA_CityID { get; set; }
        public int? OA_CountryID { get; set; }
        public string Country { get; set; }
    }
}
