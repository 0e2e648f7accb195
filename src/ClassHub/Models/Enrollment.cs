/*
 * Join row from a User (uid) to a Class (cid), both mapped as required in the context, carrying an
 * int notifications value and a date.
 */
using System;

namespace ClassHub.Models
{
    public class Enrollment
    {
        public int Id { get; set; }
        public int uid { get; set; }
        public int cid { get; set; }
        public int notifications { get; set; }
        public System.DateTime date { get; set; }

        public virtual Class Class { get; set; }
        public virtual User User { get; set; }
    }
}
