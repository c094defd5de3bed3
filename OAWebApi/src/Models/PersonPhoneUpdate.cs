/*
 * Pairs a nullable OA_DebitorCreditorPhonesID and a DeleteRow flag with the Phone and Comment of
 * one phone change.
 */
namespace OAWebAPI.Models
{
    public class PersonPhoneUpdate
    {
        public int? OA_DebitorCreditorPhonesID { get; set; }
        public bool? DeleteRow { get; set; }
        public string Phone { get; set; }
        public string Comment { get; set; }
    }
}
