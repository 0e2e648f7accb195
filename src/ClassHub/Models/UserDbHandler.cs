using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace ClassHub.Models
{
    public class UserDbHandler : IUserDbHandler
    {

        private dbEntities db = new dbEntities();

        /*
        * This function is used to get the userName 
        * It takes userId as parameter and returns user's fname lname
        */

        public string getUsername(int id)
        {
            User user = db.Users.Find(id);
            if (user != null)
            {
                return user.fname + " " + user.lname;
            }
            return null;
        }

        /*
        * This function is used to update the user info (fname,lname,password) 
        * It takes userId and the new values as parameters and returns user
        */
        public User updateUser(int id, string f, string l, string p)
        {
            // Any exception, including a failed save, gives null, the same as an unknown id.
            try
            {
                User user = db.Users.Find(id);
                if (user != null)
                {
                    user.fname = f;
                    user.lname = l;
                    // The password is hashed again on every call, so even an unchanged password
                    // gets a new salt.
                    user.password = PasswordHasher.hash(p);
                    db.Users.Attach(user);
                    var entry = db.Entry(user);
                    entry.Property(x => x.fname).IsModified = true;
                    entry.Property(x => x.lname).IsModified = true;
                    entry.Property(x => x.password).IsModified = true;
                    db.SaveChanges();
                    return user;
                }
                return null;
            }
            catch (Exception)
            {
            }
            return null;


        }

        /*
        * This function is used to update the user info (fname,lname,email,password) 
        * It takes all parameters and returns user
        */
        public User updateUser(int id, string f, string l, string e, string p)
        {
            // Unlike the overload above, exceptions here are not caught and reach the caller.
            User user = db.Users.Find(id);
            if (user != null)
            {
                user.fname = f;
                user.lname = l;
                user.email = e;
                user.password = PasswordHasher.hash(p);
                db.Users.Attach(user);
                var entry = db.Entry(user);
                entry.Property(x => x.fname).IsModified = true;
                entry.Property(x => x.lname).IsModified = true;
                entry.Property(x => x.email).IsModified = true;
                entry.Property(x => x.password).IsModified = true;
                db.SaveChanges();
                return user;
            }
            return null;
        }

        /*
        * This function is used to get userInfo using id
        * It takes id as parameter and returns a User object
        */
        public User getUserInfo(int id)
        {
            // Null when no user has this id.
            User u = db.Users.Find(id);

            return u;
        }

        /*
        * This function is used to check if an email is still free 
        * It takes email as parameter and returns bool. True = email not in use
        */
        public bool checkEmail(string e)
        {
            // This has the opposite sense to LoginDbHandler.checkEmail: here true means the email
            // is free.
            List<User> user = db.Users.Where(x => x.email == e).ToList();
            if (user.Count == 0)
            {
                return true;
            }
            return false;
        }
    }
}
