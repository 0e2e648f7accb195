/*
 * Entity for an account. Its data annotations are checked during validation, and its collections
 * cover each relationship the context maps to User. LoginDbHandler.signup sets create to today and
 * replaces password with its hash before adding the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ClassHub.Models
{
    public class User
    {
        /// <summary>
        /// Starting every navigation collection as an empty HashSet lets a new User be enumerated
        /// or added to without null checks.
        /// </summary>
        public User()
        {
            this.Classes = new HashSet<Class>();
            this.Comments = new HashSet<Comment>();
            this.Enrollments = new HashSet<Enrollment>();
            this.Instructors = new HashSet<Instructor>();
            this.Requests = new HashSet<Request>();
        }

        public int Id { get; set; }
        /// <summary>
        /// Names must be 3 to 20 characters long: "Al" fails the minimum, and a 21-character name
        /// fails the maximum.
        /// </summary>
        [Required(ErrorMessage = "First Name Required"), StringLength(20, MinimumLength = 3, ErrorMessage = "Invalid length of first name")]
        public string fname { get; set; }
        [Required(ErrorMessage = "Last Name Required"), StringLength(20, MinimumLength = 3, ErrorMessage = "Invalid length of last name")]
        public string lname { get; set; }
        [Required(ErrorMessage = "Email Required"), RegularExpression(@".+@.+\..+", ErrorMessage = "Wrong email format")]
        public string email { get; set; }
        [Required(ErrorMessage = "Type Required")]
        public string type { get; set; }
        /// <summary>
        /// After signup or updateUser this property holds the hash, not the typed password.
        /// Required checks whatever value is present when validation runs.
        /// </summary>
        [Required(ErrorMessage = "Passowrd Required")]
        public string password { get; set; }
        /// <summary>
        /// Nullable, so rows without a creation date can load. signup always fills it with today's
        /// date, with no time part.
        /// </summary>
        public Nullable<System.DateTime> create { get; set; }
        public virtual ICollection<Class> Classes { get; set; }
        public virtual ICollection<Comment> Comments { get; set; }
        public virtual ICollection<Enrollment> Enrollments { get; set; }
        public virtual ICollection<Instructor> Instructors { get; set; }
        public virtual ICollection<Request> Requests { get; set; }
    }
}
