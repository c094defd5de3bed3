/*
 * Pairs a Token string with the OA_DebitorCreditorID of one organization; the two stay null and 0
 * unless set.
 */
namespace OAWebAPI.Models
{
    public class OrganizationByID
    {
        public string Token { get; set; }
        public int OA_DebitorCreditorID { get; set; }
    }
}
