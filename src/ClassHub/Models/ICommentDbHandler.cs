/*
 * Contract for comment storage. CommentsDbHandler implements it and returns the SaveChanges result
 * from deleteComment and addComment.
 */
using System.Collections.Generic;
namespace ClassHub.Models
{
    public interface ICommentDbHandler
    {
        List<Comment> getComments(int activityId);
        Comment getComment(int commentId);
        int deleteComment(int commentId);
        int addComment(Comment com);
    }
}
