/*
 * Creates one Class row from the arguments in a short-lived dbEntities context and saves it
 * immediately.
 */
using System.Web;
using System;

namespace ClassHub.Models
{
    public class addClassDbHandler
    {
        public static int add(int id, string name, string i, string d, string desc, DateTime dt)
        {
            using (dbEntities db = new dbEntities())
            {
                Class a = new Class();
                a.Id = id;
                a.name = name;
                a.instructor = id;
                a.dept = d;
                a.institution = i;
                a.desc = desc;
                a.created = dt;
                db.Classes.Add(a);
                // Returns SaveChanges' count of written entries; the using block then disposes the
                // context.
                return db.SaveChanges();
            }
        }
    }
}
