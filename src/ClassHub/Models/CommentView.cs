/*
 * Pairs a Comment with a username for display; username is a public field, not a property.
 */
namespace ClassHub.Models
{
    public class CommentView
    {
        public Comment comment { get; set; }
        public string username;
    }
}
