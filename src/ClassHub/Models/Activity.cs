/*
 * Holds one activity posted in a class and its comments; cid is the owning class, and type picks
 * which of ActivityDbHandler's four lists returns it.
 */
using System;
using System.Collections.Generic;

namespace ClassHub.Models
{
    public class Activity
    {
        public Activity()
        {
            // A new activity starts with an empty comment set, not null.
            this.Comments = new HashSet<Comment>();
        }

        public int Id { get; set; }
        public int cid { get; set; }
        public string heading { get; set; }
        public string desc { get; set; }
        public System.DateTime create_date { get; set; }
        public string submission_date { get; set; }
        public string time_deadline { get; set; }
        //One of "Content", "Assignment", "Quiz" or "Other"
        public string type { get; set; }
        public string file_url { get; set; }

        public virtual Class Class { get; set; }
        public virtual ICollection<Comment> Comments { get; set; }
    }
}
