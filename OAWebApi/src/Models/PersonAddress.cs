/*
 * Holds one stored person address keyed by OA_DebitorCreditorAddressesID and tied to the person by
 * OA_DebitorCreditorID, with a SequenceNumber and with city and country as both names and IDs.
 */
namespace OAWebAPI.Models
{
    public class PersonAddress
    {
        public int? OA_DebitorCreditorAddressesID { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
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
