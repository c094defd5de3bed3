/*
 * Holds one phone number and comment to add for an organization, with no row ID.
 */
namespace OAWebAPI.Models
{
    public class OrganizationPhoneAdd
    {
        public string Phone { get; set; }
        public string Comment { get; set; }
    }
}
