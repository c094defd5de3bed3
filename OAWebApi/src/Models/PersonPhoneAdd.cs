/*
 * Holds only the Phone and Comment text for adding a phone, with no ids.
 */
namespace OAWebAPI.Models
{
    public class PersonPhoneAdd
    {
        public string Phone { get; set; }
        public string Comment { get; set; }
    }
}
