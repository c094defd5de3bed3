/*
 * Input with a Token and a ParentID that defaults to 0 when unset.
 */
namespace OAWebAPI.Models
{
    public class GetProgenyOA_AccountsIDs
    {
        public string Token { get; set; } = "";
        public int ParentID { get; set; } = 0;
    }
}
