/*
 * Request body for replacing the text of a comment chosen by OA_CommentsID.
 */
namespace OAWebAPI.Models
{
    public class CommentUpdate
    {
        public string Token { get; set; } = "";

        public int OA_CommentsID { get; set; }

        public string? CommentText { get; set; }
    }
}
