/*
 * A comment as listed, holding its ID and its text, which defaults to an empty string.
 */
namespace OAWebAPI.Models
{
    public class CommentListItem
    {
        public int OA_CommentsID { get; set; }

        public string CommentText { get; set; } = "";
    }
}
