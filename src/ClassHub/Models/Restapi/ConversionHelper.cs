/*
 * Turns entities into the REST transfer types. convertToActivity copies an Activity's scalar
 * fields and, when asked, passes each of its Comments through convertToComment. Both methods
 * return null for null input instead of throwing.
 */
using System.Collections.Generic;
namespace ClassHub.Models.Restapi
{
    public class ConversionHelper
    {
        public static ActivityData convertToActivity(Activity a, bool includeComments)
        {
            ActivityData data = null;
            if (a != null)
            {
                data = new ActivityData();

                data.activityId = a.Id;
                data.content = a.desc;
                data.dateCreated = a.create_date;
                data.heading = a.heading;
                data.submissionDate = a.submission_date;
                data.timeDeadline = a.time_deadline;
                data.type = a.type;
                data.file = a.file_url;
                // When includeComments is false, comments is set to null rather than an empty
                // list. When it is true, an activity with no comments gives an empty list.
                if (includeComments)
                {
                    List<CommentData> comments = new List<CommentData>();
                    foreach (Comment c in a.Comments)
                    {
                        comments.Add(convertToComment(c));
                    }

                    data.comments = comments;
                }
                else
                {
                    data.comments = null;
                }
            }
            return data;
        }

        public static CommentData convertToComment(Comment c)
        {
            CommentData data = null;
            if (c != null)
            {
                data = new CommentData();
                data.comment = c.comment1;
                data.commentId = c.Id;
                // fname and lname are joined with no separator, so "Ann" and "Lee" give "AnnLee".
                // c.User must be non-null here, or this line throws a NullReferenceException.
                data.userName = c.User.fname + c.User.lname;
                data.dateCreated = c.created;
                data.activityId = c.act;
                data.userType = c.User.type;
                data.userId = c.uid;
            }

            return data;
        }
    }
}
