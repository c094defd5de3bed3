/*
 * Request body for adding one comment's text, with the caller's token.
 */
namespace OAWebAPI.Models
{
    public class CommentAdd
    {
        public string Token { get; set; } = "";

        public string? CommentText { get; set; }
    }
}
