/*
 * Contract for activity storage: fetching a class's activities as assignments, quizzes, content or
 * other; reading, adding and deleting single activities; removing an activity's comments; and
 * updating an activity's file.
 */
using System.Collections.Generic;
namespace ClassHub.Models
{
    public interface IActivityDbHandler
    {
        List<Activity> getClassAssignments(int classId);
        List<Activity> getClassQuizzes(int classId);
        List<Activity> getClassContent(int classId);
        Activity getActivity(int activityId);
        int deleteActivity(Activity activity);
        void deleteActivityComments(int activityId);
        int addActivity(Activity a);
        void updateFile(Activity a);
        List<Activity> getClassOther(int classId);
    }
}
