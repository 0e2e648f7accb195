namespace ClassHub.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public class dbEntities : DbContext
    {
        public dbEntities()
            : base("name=dbEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Activity>()
                .HasOptional(p => p.Comments)
                .WithMany()
                .WillCascadeOnDelete(true);
            throw new UnintentionalCodeFirstException();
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
