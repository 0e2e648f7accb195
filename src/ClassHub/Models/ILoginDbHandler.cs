/*
 * Contract for login, signup and email checks, plus lookups of a user's enrollments, class names
 * and instructed classes. LoginDbHandler returns null from login when no user matches.
 */
using ClassHub.Models;
using System.Collections.Generic;
using System.Web;

namespace ClassHub.Models
{
    public interface ILoginDbHandler
    {
        User login(string e, string pass);
        bool checkEmail(string email);
        bool signup(User u);
        List<Enrollment> getEnrollments(int uid);
        string getClassName(int cid);
        List<Class> getClassesInstructedByMe(int uid);
    }
}
