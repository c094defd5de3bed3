/*
 * Carries only a Token, which starts as an empty string rather than null.
 */
using System.Data.SqlClient;
using System.Data.SqlServerCe;

 
namespace OAWebAPI.Models
{
    public class OnlyToken
    {
        public string Token { get; set; }
        public OnlyToken()
        {
            Token = "";
        }
    }
}
