using ClassHub.Models;
using System.Collections.Generic;
using System.Linq;

namespace ClassHub.Models
{
    public class CommentsDbHandler : ICommentDbHandler
    {
        /// <summary>
        /// Each handler creates and keeps its own context, so entities it tracks stay tied to this
        /// instance.
        /// </summary>
        private dbEntities db = new dbEntities();

        /*
        * This function is used to get all the comments of an activity
        * It takes activityId as a parameter and returns a list of comments
        */
        public List<Comment> getComments(int activityId)
        {
            // ToList runs the query at once; an activity with no comments gives an empty list, not
            // null.
            return db.Comments.Where(x => x.act == activityId).ToList();
        }

        /*
        * This function is used to get an specific comment
        * It takes commentId as a parameter and returns a comment
        */
        public Comment getComment(int commentId)
        {
            // Find returns null when no comment has this key.
            return db.Comments.Find(commentId);
        }

        /*
        * This function is used to delete an specific comment
        * It takes commentId as a parameter and returns a integer. Success = 1
        */
        public int deleteComment(int commentId)
        {
            Comment comment = db.Comments.Find(commentId);
            // An unknown id leaves comment null, and Remove throws on a null entity.
            db.Comments.Remove(comment);
            // SaveChanges returns the rows written, so 1 means the single delete was saved.
            return db.SaveChanges();
        }

        /*
        * This function is used to add new comment
        * It takes comment object as a parameter and returns a integer. Success = 1
        */
        public int addComment(Comment com)
        {
            db.Comments.Add(com);
            // Returns the rows written; 1 when only this comment is inserted.
            return db.SaveChanges();
        }

    }
}
