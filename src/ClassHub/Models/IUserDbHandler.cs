/*
 * Contract for profile reads and edits. The two updateUser overloads differ only in whether the
 * email changes, and checkEmail is true when the email is unused.
 */
using ClassHub.Models;
namespace ClassHub.Models
{
    public interface IUserDbHandler
    {
        string getUsername(int id);
        User updateUser(int id, string f, string l, string e, string p);
        User getUserInfo(int id);
        bool checkEmail(string e);
        User updateUser(int id, string f, string l, string p);
    }
}
