/*
 * Same shape as the debitor-creditor account lookup but keyed by OA_ItemsID. ParentAccount is
 * nullable but starts as "".
 */
namespace OAWebAPI.Models
{
    public class GetItemAccountByParent
    {
        public string Token { get; set; } = "";
        public string? ParentAccount { get; set; } = "";
        public int OA_ItemsID { get; set; } = 0;
        public bool AddNewAccountIfNotExists { get; set; } = false;
        public bool RaiseError { get; set; } = false;
    }
}
