/*
 * Holds one owner phone change: the fields of OwnerPhone plus a nullable DeleteRow flag, with all
 * value fields nullable.
 */
namespace OAWebAPI.Models
{
    public class OwnerPhoneUpdate
    {
        public bool? DeleteRow { get; set; }
        public int? OA_OwnerPhonesID { get; set; }
        public string Phone { get; set; }
        public string Comment { get; set; }
        public int? OA_ParametersID { get; set; }
        public int? SequenceNumber { get; set; }
    }
}
