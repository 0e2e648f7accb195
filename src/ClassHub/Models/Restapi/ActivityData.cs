/*
 * REST transfer shape for an activity, filled by ConversionHelper.convertToActivity. The date
 * strings are copied unchanged from the entity, and comments is null unless the conversion was
 * asked to include them.
 */
using System;
using System.Collections.Generic;

namespace ClassHub.Models.Restapi
{
    public class ActivityData
    {
        public int activityId { get; set; }
        public string heading { set; get; }
        public string content { set; get; }
        public DateTime dateCreated { set; get; }
        public string submissionDate { set; get; }
        public string file { set; get; }
        public string timeDeadline { set; get; }
        public string type { set; get; }
        public List<CommentData> comments { get; set; }
    }
}
