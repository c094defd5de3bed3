/*
 * ParentAccount is nullable but starts as "". The two bool options default to false and the key to
 * 0.
 */
namespace OAWebAPI.Models
{
    public class GetDebitorCreditorAccountByParent
    {
        public string Token { get; set; } = "";
        public string? ParentAccount { get; set; } = "";
        public int DebitorCreditorID { get; set; } = 0;
        public bool AddNewAccountIfNotExists { get; set; } = false;
        public bool RaiseError { get; set; } = false;
    }
}
