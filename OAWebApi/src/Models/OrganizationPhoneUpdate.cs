/*
 * Holds one phone change for an organization: its row ID, a nullable DeleteRow flag, the number
 * and a comment.
 */
namespace OAWebAPI.Models
{
    public class OrganizationPhoneUpdate
    {
        public int? OA_DebitorCreditorPhonesID { get; set; }
        public bool? DeleteRow { get; set; }
        public string Phone { get; set; }
        public string Comment { get; set; }
    }
}
