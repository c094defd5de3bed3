/*
 * Holds one stored organization phone number with its nullable row ID and a comment.
 */
namespace OAWebAPI.Models
{
    public class OrganizationPhone
    {
        public int? OA_DebitorCreditorPhonesID { get; set; }
        public string Phone { get; set; }
        public string Comment { get; set; }
    }
}
