using System;
using System.Collections.Generic;
using System.Linq;

namespace ClassHub.Models
{
    /// <summary>
    /// Each handler has its own dbEntities, so entities it returns are tracked only by this
    /// context.
    /// </summary>
    public class ActivityDbHandler : IActivityDbHandler
    {
        private dbEntities db = new dbEntities();

        /*
        * This function is used to get the assignments of a class
        * It takes classId as a parameter and returns a list of activities
        */
        public List<Activity> getClassAssignments(int classId)
        {
            // type is compared exactly, so an activity with any other spelling appears in none of
            // the four lists.
            return db.Activities.Where(x => x.cid == classId && x.type == "Assignment").ToList();
        }

        /*
        * This function is used to get the quizzes of a class
        * It takes classId as a parameter and returns a list of activities
        */
        public List<Activity> getClassQuizzes(int classId)
        {
            return db.Activities.Where(x => x.cid == classId && x.type == "Quiz").ToList();
        }

        /*
        * This function is used to get the content of a class
        * It takes classId as a parameter and returns a list of activities
        */
        public List<Activity> getClassContent(int classId)
        {
            return db.Activities.Where(x => x.cid == classId && x.type == "Content").ToList();
        }

        /*
        * This function is used to get the other activities of a class
        * It takes classId as a parameter and returns a list of activities
        */
        public List<Activity> getClassOther(int classId)
        {
            return db.Activities.Where(x => x.cid == classId && x.type == "Other").ToList();
        }

        /*
        * This function is used to get an specific activity
        * It takes activityId as a parameter and returns an activity
        */
        public Activity getActivity(int activityId)
        {
            // Find returns null when no activity has this id.
            return db.Activities.Find(activityId);
        }

        /*
        * This function is used to delete an activity with its comments
        * It takes the activity as a parameter and returns a integer. Success > 0
        */
        public int deleteActivity(Activity activity)
        {
            // The comments are removed and saved in their own SaveChanges before the activity
            // itself is removed.
            deleteActivityComments(activity.Id);
            db.Activities.Remove(activity);
            // The comments were saved earlier, so this count covers the activity row only.
            return db.SaveChanges();
        }

        /*
        * This function is used to delete all the comments of an activity
        * It takes activityId as a parameter
        */
        public void deleteActivityComments(int activityId)
        {
            db.Comments.RemoveRange(db.Comments.Where(x => x.act == activityId).ToList());
            db.SaveChanges();
        }

        /*
        * This function is used to add new activity
        * It takes activity object as a parameter and returns a integer. Success = 1
        */
        public int addActivity(Activity a)
        {
            // The creation time is always taken from the server clock here, replacing any value in
            // a.
            a.create_date = DateTime.Now;
            db.Activities.Add(a);
            return db.SaveChanges();
        }

        /*
        * This function is used to update the file of an activity
        * It takes activity object with the new file_url as a parameter
        */
        public void updateFile(Activity a)
        {
            // Only file_url is copied from a; an unknown id changes nothing and saves nothing.
            Activity activity = db.Activities.Find(a.Id);
            if (activity != null)
            {
                activity.file_url = a.file_url;
                db.SaveChanges();
            }
        }
    }
}
