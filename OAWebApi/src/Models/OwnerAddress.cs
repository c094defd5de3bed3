/*
 * Holds one owner address with its row ID OA_OwnerAddressesID, the nullable OA_ParametersID and
 * SequenceNumber, and city and country given both as names and as nullable IDs.
 */
namespace OAWebAPI.Models
{
    public class OwnerAddress
    {
        public int? OA_OwnerAddressesID { get; set; }
        public string Address { get; set; }
        public string Comment { get; set; }
        public int? OA_ParametersID { get; set; }
        public int? SequenceNumber { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public int? OA_CityID { get; set; }
        public int? OA_CountryID { get; set; }
        public string Country { get; set; }
    }
}
