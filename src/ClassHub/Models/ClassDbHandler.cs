using System;
using System.Collections.Generic;
using System.Linq;

namespace ClassHub.Models
{
    public class ClassDbHandler : IClassDbHandler
    {
        /// <summary>
        /// The update methods change entities this context loaded and then save them through the
        /// same context.
        /// </summary>
        private dbEntities db = new dbEntities();

        /*
        * This function is used to get the classes a teacher instructs
        * It takes userId as parameter and returns a list of classes with their notifications
        */
        public List<ClassData> getTeacherClasses(int userId)
        {
            // ToList runs the query first; x.Class is then read through the virtual navigation
            // property for each row, and notifications is the instructor row's own count.
            return db.Instructors.Where(x => x.uid == userId).ToList()
                .Select(x => new ClassData { cl = x.Class, notifications = x.notifications }).ToList();
        }

        /*
        * This function is used to get the classes a student is enrolled in
        * It takes userId as parameter and returns a list of classes with their notifications
        */
        public List<ClassData> getStudentClasses(int user)
        {
            return db.Enrollments.Where(x => x.uid == user).ToList()
                .Select(x => new ClassData { cl = x.Class, notifications = x.notifications }).ToList();
        }

        /*
        * This function is used to add a new class
        * It takes the class values as parameters and returns a integer. Success = 1
        */
        public int add(int id, string name, string i, string d, string desc, DateTime dt)
        {
            return addClassDbHandler.add(id, name, i, d, desc, dt);
        }

        /*
        * This function is used to add a new class
        * It takes class object as a parameter and returns a integer. Success = 1
        */
        public int add(Class c)
        {
            db.Classes.Add(c);
            return db.SaveChanges();
        }

        /*
        * This function is used to add the teacher of a class
        * It takes instructor object as a parameter
        */
        public void addInstructor(Instructor i)
        {
            db.Instructors.Add(i);
            db.SaveChanges();
        }

        /*
        * This function is used to check if a user is a student or a teacher of a class
        * It takes classId and userId as parameters and returns bool. True = member
        */
        public bool isClassMember(int classId, int userId)
        {
            // Enrolled students and instructors count as members; a pending request does not.
            return IsUserJoined(userId, classId) || db.Instructors.Where(x => x.cid == classId && x.uid == userId).ToList().Count > 0;
        }

        /*
        * This function is used to get userInfo using id
        * It takes userId as parameter and returns a User object
        */
        public User getuserInfo(int userId)
        {
            return db.Users.Find(userId);
        }

        /*
        * This function is used to enroll a student in a class
        * It takes enrollment object as a parameter
        */
        public void addEnrollment(Enrollment e)
        {
            db.Enrollments.Add(e);
            db.SaveChanges();
        }

        /*
        * This function is used to delete a request to join a class
        * It takes request object as a parameter
        */
        public void deleteRequest(Request r)
        {
            db.Requests.Remove(r);
            db.SaveChanges();
        }

        /*
        * This function is used to delete an enrollment
        * It takes enrollment object as a parameter
        */
        public void deleteEnrollment(Enrollment e)
        {
            db.Enrollments.Remove(e);
            db.SaveChanges();
        }

        /*
        * This function is used to get classInfo using id
        * It takes classId as parameter and returns a Class object
        */
        public Class getClassInfo(int id)
        {
            return db.Classes.Find(id);
        }

        /*
        * This function is used to get the name of the teacher who created a class
        * It takes classId as parameter and returns fname lname, null when there is no class
        */
        public string getClassCreator(int id)
        {
            Class c = db.Classes.Find(id);
            if (c != null)
            {
                // c.User is the user whose id is in c.instructor; first and last name are joined
                // with one space, e.g. "Anna Smith".
                return c.User.fname + " " + c.User.lname;
            }
            return null;
        }

        /*
        * This function is used to get the requests to join a class
        * It takes classId as parameter and returns a list of requests
        */
        public List<Request> getClassRequests(int classId)
        {
            return db.Requests.Where(x => x.cid == classId).ToList();
        }

        /*
        * This function is used to search classes by name
        * It takes the query as parameter and returns a list of classes
        */
        public List<Class> getSearchClasses(string query)
        {
            // Contains matches any part of the name, e.g. "lgeb" finds "Algebra".
            return db.Classes.Where(x => x.name.Contains(query)).ToList();
        }

        /*
        * This function is used to check if a user is enrolled in a class
        * It takes userId and classId as parameters and returns bool. True = enrolled
        */
        public bool IsUserJoined(int userId, int classId)
        {
            return getStudentEnrollment(userId, classId) != null;
        }

        /*
        * This function is used to check if a user has asked to join a class
        * It takes userId and classId as parameters and returns bool. True = request pending
        */
        public bool UserRequestToJoin(int userId, int classId)
        {
            return getStudentRequest(userId, classId) != null;
        }

        /*
        * This function is used to add a request to join a class
        * It takes request object as a parameter and returns a integer. Success = 1
        */
        public int AddRequest(Request r)
        {
            db.Requests.Add(r);
            return db.SaveChanges();
        }

        /*
        * This function is used to get the enrollments of a class
        * It takes classId as parameter and returns a list of enrollments
        */
        public List<Enrollment> getClassEnrollments(int classId)
        {
            return db.Enrollments.Where(x => x.cid == classId).ToList();
        }

        /*
        * This function is used to get the students of a class
        * It takes classId as parameter and returns a list of users
        */
        public List<User> getClassStudents(int classId)
        {
            // The users come back in the order of the enrollment rows.
            return getClassEnrollments(classId).Select(x => x.User).ToList();
        }

        /*
        * This function is used to remove a student from a class
        * It takes classId and studentId as parameters and returns a integer.
        * -1 = no such class, 1 = removed, 0 = the student is not in the class
        */
        public int removeStudent(int classId, int studentId)
        {
            // The class is checked before the enrollment, so callers can tell -1 (no class) from 0
            // (not enrolled).
            if (db.Classes.Find(classId) == null)
            {
                return -1;
            }
            Enrollment e = getStudentEnrollment(studentId, classId);
            if (e == null)
            {
                return 0;
            }
            deleteEnrollment(e);
            return 1;
        }

        /*
        * This function is used to clear the notifications of a user in a class
        * It takes userId and classId as parameters
        */
        public void clearNotification(int userId, int classId)
        {
            // A user may have both an enrollment and an instructor row in the class; both counts
            // are reset and saved in one SaveChanges.
            foreach (Enrollment e in db.Enrollments.Where(x => x.uid == userId && x.cid == classId).ToList())
            {
                e.notifications = 0;
            }
            foreach (Instructor i in db.Instructors.Where(x => x.uid == userId && x.cid == classId).ToList())
            {
                i.notifications = 0;
            }
            db.SaveChanges();
        }

        /*
        * This function is used to get the enrollment of a student in a class
        * It takes studentId and classId as parameters and returns the enrollment, null when there is none
        */
        public Enrollment getStudentEnrollment(int studentId, int classId)
        {
            // Every match is loaded; if there are several, only the first is returned.
            return db.Enrollments.Where(x => x.uid == studentId && x.cid == classId).ToList().FirstOrDefault();
        }

        /*
        * This function is used to get the request of a student to join a class
        * It takes studentId and classId as parameters and returns the request, null when there is none
        */
        public Request getStudentRequest(int studentId, int classId)
        {
            return db.Requests.Where(x => x.uid == studentId && x.cid == classId).ToList().FirstOrDefault();
        }

        /*
        * This function is used to update the class info (name,dept,institution,desc)
        * It takes classId and the new values as parameters and returns the class, null when there is none
        */
        public Class updateClass(int id, string n, string d, string i, string desc)
        {
            // Only these four fields change; instructor and created stay as they were.
            Class c = db.Classes.Find(id);
            if (c != null)
            {
                c.name = n;
                c.dept = d;
                c.institution = i;
                c.desc = desc;
                db.SaveChanges();
            }
            return c;
        }

        /*
        * This function is used to tell the students of a class that something new was posted
        * It takes classId as parameter and adds one to each enrollment's notifications
        */
        public void updateNotification(int classId)
        {
            // Only enrollments go up, by exactly one per call, e.g. 2 becomes 3; instructors'
            // counts stay the same.
            foreach (Enrollment e in getClassEnrollments(classId))
            {
                e.notifications++;
            }
            // The enrollments came from this same context, so their increments are tracked and
            // saved here.
            db.SaveChanges();
        }
    }
}
