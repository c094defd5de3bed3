/*
 * Carries a token and the OA_TransactionsID of a document. With no constructor, Token starts null
 * and the ID starts at 0.
 */
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OAWebAPI.Models
{
    public class OrderFromByuerInputDelete
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
    }
}
