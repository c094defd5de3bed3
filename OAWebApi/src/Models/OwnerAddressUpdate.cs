/*
 * Holds one owner address change: the same fields as OwnerAddress plus a nullable DeleteRow flag,
 * with every value field nullable so anything left unset stays null.
 */
namespace OAWebAPI.Models
{
    public class OwnerAddressUpdate
    {
        public bool? DeleteRow { get; set; }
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
