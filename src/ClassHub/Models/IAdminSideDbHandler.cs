/*
 * Contract for admin statistics: creating and incrementing the daily visitor record, plus counts
 * of today's signups and class joins and of users by kind.
 */
namespace ClassHub.Models
{
    public interface IAdminSideDbHandler
    {
        void createVisitorCountRecord(int n);
        void increamentDailyVisitors();

        int getDailyVisitors();

        int getSignupsToday();

        int getClassesJoinedToday();

        int totalUsers();

        int totalStudents();

        int totalTeachers();
    }
}
