/*
 * Entity for a comment row. uid and act are the foreign keys that the context maps to User and
 * Activity, and deleting the Activity cascades to its comments.
 */
using System;

namespace ClassHub.Models
{
    public class Comment
    {
        public int Id { get; set; }
        public int uid { get; set; }
        public int act { get; set; }
        public string comment1 { get; set; }
        public System.DateTime created { get; set; }

        public virtual Activity Activity { get; set; }
        public virtual User User { get; set; }
    }
}
