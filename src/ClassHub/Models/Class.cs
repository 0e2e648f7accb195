/*
 * Holds one class: its details, the User whose name ClassDbHandler.getClassCreator gives as the
 * creator, and its activities, enrollments, instructors and join requests.
 */
using System;
using System.Collections.Generic;

namespace ClassHub.Models
{
    public class Class
    {
        public Class()
        {
            // Each collection starts empty, so a new class can take items without a null check
            // first.
            this.Activities = new HashSet<Activity>();
            this.Enrollments = new HashSet<Enrollment>();
            this.Instructors = new HashSet<Instructor>();
            this.Requests = new HashSet<Request>();
        }

        public int Id { get; set; }
        public string name { get; set; }
        public int instructor { get; set; }
        public string dept { get; set; }
        public string institution { get; set; }
        public string desc { get; set; }
        public System.DateTime created { get; set; }

        public virtual User User { get; set; }
        public virtual ICollection<Activity> Activities { get; set; }
        public virtual ICollection<Enrollment> Enrollments { get; set; }
        public virtual ICollection<Instructor> Instructors { get; set; }
        public virtual ICollection<Request> Requests { get; set; }
    }
}
