/*
 * Holds one phone row of a person, with a nullable OA_DebitorCreditorPhonesID,
 * OA_DebitorCreditorID and SequenceNumber.
 */
namespace OAWebAPI.Models
{
    public class PersonPhone
    {
        public int? OA_DebitorCreditorPhonesID { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
        public string Phone { get; set; }
        public string Comment { get; set; }
        public int? SequenceNumber { get; set; }
    }
}
