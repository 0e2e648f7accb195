/*
 * REST shape for one comment, filled by ConversionHelper.convertToComment. It carries the author's
 * display name and type alongside the ids of the comment, its activity and its author.
 */
using System;
using System.Web;

namespace ClassHub.Models.Restapi
{
    public class CommentData
    {
        public int commentId { get; set; }
        public string userName { get; set; }
        public string userType { get; set; }
        public string comment { set; get; }
        public DateTime dateCreated { set; get; }
        public int activityId { get; set; }
        public int userId { get; set; }
    }
}
