using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace ClassHub.Models
{
    public class LoginDbHandler : ILoginDbHandler
    {
        private dbEntities db = new dbEntities();
        /**
        * A Funtion for users login.
        * Takes Email and a check password as parameters.
        * Return the User Object if the login is successful.
        * Returns null otherwise
        */
        public User login(string e, string pass)
        {
            // The email filter runs in the database; ToList then loads those rows because
            // PasswordHasher.verify runs in memory. If several users share the email, the first
            // one whose password matches is returned.
            List<User> users = db.Users.Where(x => x.email.Equals(e)).ToList().Where(x => PasswordHasher.verify(pass, x.password)).ToList();
            if(users!=null && users.Count>0){
                return users[0];
            }
            else
                return null;
        }
        /**
        * A Funtion to check weather an email exists 
        * Takes Email as parameters.
        * Returns true if the email exists.
        * Returns false otherwise.
        */
        public bool checkEmail(string email)
        {
            List<User> users = db.Users.Where(x => x.email == email).ToList();
            if (users.Count > 0)
            {
                return true;
            }
            else
                return false;
        }
        /**
        * A Funtion for a new user signup 
        * Takes User object as parameters.
        * Returns true if the signup is successful.
        * Returns false otherwise.
        */
        public bool signup(User u)
        {
            // DateTime.Today keeps the date only, with the time of day at midnight.
            u.create = DateTime.Today;
            // A taken email refuses the signup before anything is hashed or saved.
            if (checkEmail(u.email))
            {
                return false;
            }
            // The plain password is replaced by its salted hash before saving, and u is changed
            // for the caller too.
            u.password = PasswordHasher.hash(u.password);
            db.Users.Add(u);
            db.SaveChanges();
            return true;
        }
        /**
        * A Funtion to retrieve all the class enrollments of a user.
        * Takes user id as parameters.
        * Returns the list of Enrollment object.
        */
        public List<Enrollment> getEnrollments(int uid)
        {
            List<Enrollment> enrollments = db.Enrollments.Where(x => x.uid == uid).ToList();
            if(enrollments!=null){
                return enrollments;
            }
            return null;
        }
        /**
        * A Funtion to get Classname from class id 
        * Takes class id as parameters.
        * Returns the name of the class if it exists.
        * Returns null otherwise.
        */
        public string getClassName(int cid)
        {
            // Id is the key, so there is at most one match.
            List<Class> names = db.Classes.Where(x => x.Id == cid).ToList();
            if(names!=null && names.Count>0){
                return names[0].name;
            }
            return null;
        }
        /**
        * A Funtion to get the list of classes instructed by a particular user 
        * Takes user id as parameters.
        * Returns the list of Class objects.
        */
        public List<Class> getClassesInstructedByMe(int uid)
        {
            List<Class> classes = db.Classes.Where(x => x.instructor == uid).ToList();
            if (classes != null)
            {
                return classes;
            }
            return null;
        }
    }
}
