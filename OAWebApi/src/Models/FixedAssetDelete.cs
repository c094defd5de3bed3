/*
 * Delete input: a Token and OA_ItemsID, which stays 0 when unset.
 */
namespace OAWebAPI.Models
{
    public class FixedAssetDelete
    {
        public string Token { get; set; } = "";
        public int OA_ItemsID { get; set; } = 0;
    }
}
