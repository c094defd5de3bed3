/*
 * Request body naming a comment to delete by OA_CommentsID.
 */
namespace OAWebAPI.Models
{
    public class CommentDelete
    {
        public string Token { get; set; } = "";

        public int OA_CommentsID { get; set; }
    }
}
