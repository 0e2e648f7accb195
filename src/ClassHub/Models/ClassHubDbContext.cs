/*
 * Entity Framework context for the ClassHub tables. The constructor binds it to a named connection
 * string, OnModelCreating declares the foreign-key relationships between the entities, and the
 * DbSet properties expose each table for queries. The handler classes each create their own
 * instance and call SaveChanges after every change.
 */
namespace ClassHub.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public class dbEntities : DbContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework look up a connection string called dbEntities in
        /// the application's config file and fail if it is absent, instead of treating the text as
        /// a database name.
        /// </summary>
        public dbEntities()
            : base("name=dbEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // This is the only relationship whose cascade delete is set explicitly: deleting an
            // Activity also deletes every Comment whose act points to it.
            modelBuilder.Entity<Activity>()
                .HasMany(p => p.Comments)
                .WithRequired(p => p.Activity)
                .HasForeignKey(p => p.act)
                .WillCascadeOnDelete(true);
            // Class.instructor holds the Id of the owning User. The foreign key's name does not
            // match the navigation name, so the mapping is declared here.
            modelBuilder.Entity<Class>()
                .HasRequired(p => p.User)
                .WithMany(p => p.Classes)
                .HasForeignKey(p => p.instructor);
            modelBuilder.Entity<Activity>()
                .HasRequired(p => p.Class)
                .WithMany(p => p.Activities)
                .HasForeignKey(p => p.cid);
            modelBuilder.Entity<Comment>()
                .HasRequired(p => p.User)
                .WithMany(p => p.Comments)
                .HasForeignKey(p => p.uid);
            modelBuilder.Entity<Enrollment>()
                .HasRequired(p => p.User)
                .WithMany(p => p.Enrollments)
                .HasForeignKey(p => p.uid);
            modelBuilder.Entity<Enrollment>()
                .HasRequired(p => p.Class)
                .WithMany(p => p.Enrollments)
                .HasForeignKey(p => p.cid);
            // Instructor rows link a User to a Class through uid and cid, separately from the
            // single Class.instructor column.
            modelBuilder.Entity<Instructor>()
                .HasRequired(p => p.User)
                .WithMany(p => p.Instructors)
                .HasForeignKey(p => p.uid);
            modelBuilder.Entity<Instructor>()
                .HasRequired(p => p.Class)
                .WithMany(p => p.Instructors)
                .HasForeignKey(p => p.cid);
            modelBuilder.Entity<Request>()
                .HasRequired(p => p.User)
                .WithMany(p => p.Requests)
                .HasForeignKey(p => p.uid);
            modelBuilder.Entity<Request>()
                .HasRequired(p => p.Class)
                .WithMany(p => p.Requests)
                .HasForeignKey(p => p.cid);
        }

        public DbSet<Activity> Activities { get; set; }
        public DbSet<Class> Classes { get; set; }
        public DbSet<Comment> Comments { get; set; }
        public DbSet<DailyVisitor> DailyVisitors { get; set; }
        public DbSet<Enrollment> Enrollments { get; set; }
        public DbSet<EstimatedVisit> EstimatedVisits { get; set; }
        public DbSet<Instructor> Instructors { get; set; }
        public DbSet<Request> Requests { get; set; }
        public DbSet<User> Users { get; set; }
    }
}
