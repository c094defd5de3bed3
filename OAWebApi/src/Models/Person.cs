/*
 * Pairs a Token with the OA_DebitorCreditorID of one person; the two stay null and 0 unless set.
 */
namespace OAWebAPI.Models
{
    public class Person
    {
        public string Token { get; set; }
        public int OA_DebitorCreditorID { get; set; }
    }
}
