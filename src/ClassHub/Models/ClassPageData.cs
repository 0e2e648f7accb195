/*
 * View model for one class page: the Class itself, its activities split into assignments, quizzes,
 * content and other lists, and two display names.
 */
using System.Collections.Generic;

namespace ClassHub.Models
{
    public class ClassPageData
    {
        public Class classInfo { get; set; }
        public List<Activity> assignments { get; set; }
        public List<Activity> quizzes { get; set; }
        public List<Activity> content { get; set; }
        public List<Activity> other { get; set; }
        public string username { get; set; }
        public string classCreator { get; set; }
    }
}
