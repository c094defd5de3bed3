/*
 * Wraps only a Token string, which stays null unless set because no constructor gives it a
 * default.
 */
namespace OAWebAPI.Models
{
    public class OwnerGet
    {
        public string Token { get; set; }
    }
}
