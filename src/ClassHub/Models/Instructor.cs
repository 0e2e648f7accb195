/*
 * Join row from a User (uid) to a Class (cid), both required in the context mapping, with its own
 * notifications value.
 */
namespace ClassHub.Models
{
    public class Instructor
    {
        public int Id { get; set; }
        public int uid { get; set; }
        public int cid { get; set; }
        public int notifications { get; set; }

        public virtual Class Class { get; set; }
        public virtual User User { get; set; }
    }
}
