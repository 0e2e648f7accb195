/*
 * Contract for class data access. It covers listing a user's classes as teacher or student,
 * creating classes (from raw fields or from a built Class) and editing them, and checking
 * membership. It also covers join requests (add, fetch, delete), enrollments (add, fetch, delete,
 * remove a student), instructor rows, and enrollment notifications.
 */
using System;
using System.Collections.Generic;

namespace ClassHub.Models
{
    public interface IClassDbHandler
    {
        List<ClassData> getTeacherClasses(int userId);
        /// <summary>
        /// One of two add overloads. This one takes the class fields separately; the one further
        /// down takes a ready Class. Both return an int.
        /// </summary>
        int add(int id, string name, string i, string d, string desc, DateTime dt);
        bool isClassMember(int classId, int userId);
        User getuserInfo(int userId);
        void addEnrollment(Enrollment e);
        void deleteRequest(Request r);
        void deleteEnrollment(Enrollment e);
        List<ClassData> getStudentClasses(int user);
        Class getClassInfo(int id);
        string getClassCreator(int id);
        List<Request> getClassRequests(int classId);
        List<Class> getSearchClasses(string query);
        bool IsUserJoined(int userId, int classId);
        bool UserRequestToJoin(int userId, int classId);
        int AddRequest(Request r);
        List<Enrollment> getClassEnrollments(int classId);
        List<User> getClassStudents(int classId);
        int removeStudent(int classId, int studentId);
        void clearNotification(int userId, int classId);
        Enrollment getStudentEnrollment(int studentId, int classId);
        Request getStudentRequest(int studentId, int classId);
        Class updateClass(int id, string n, string d, string i, string desc);
        void updateNotification(int classId);
        int add(Class c);
        void addInstructor(Instructor i);
    }
}
