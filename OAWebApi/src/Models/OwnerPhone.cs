/*
 * Holds one owner phone number with its row ID, a comment, and the nullable OA_ParametersID and
 * SequenceNumber.
 */
namespace OAWebAPI.Models
{
    public class OwnerPhone
    {
        public int? OA_OwnerPhonesID { get; set; }
        public string Phone { get; set; }
        public string Comment { get; set; }
        public int? OA_ParametersID { get; set; }
        public int? SequenceNumber { get; set; }
    }
}
