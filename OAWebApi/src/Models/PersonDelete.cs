/*
 * Pairs a Token with the OA_DebitorCreditorID to delete; the constructor sets Token to "" so it
 * never starts out null.
 */
namespace OAWebAPI.Models
{
    public class PersonDelete
    {
        public string Token { get; set; }
        public int OA_DebitorCreditorID { get; set; }

        public PersonDelete()
        {
            Token = "";
        }
    }
}
