/*
 * Drives the service's actions end to end through ApiTest, each test on its own empty database,
 * and checks the JSON replies; a few tests also read stored data through dbEntities or the model
 * handlers. Because each database starts empty, ids such as 99 match no row, and the first class
 * or activity listed is the one just made. Replies are short words such as YES, NO, success or
 * failure, or objects whose field names are read as they stand.
 */
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ClassHub.Tests
{
    // One test for each action of RestapiController, then the rules they rest on
    public class RestapiControllerTests : ApiTest
    {
        /// <summary>
        /// Adds one activity of each type, headed by its type name, so an activity filed under the
        /// wrong list shows up as a wrong heading; the creator's name is the signup's fname and
        /// lname joined by a space.
        /// </summary>
        [Fact]
        public void GetClassGroupsActivitiesByType()
        {
            int cid = NewClass(SignUp("t@x.io", "Teacher"));
            foreach (string type in new[] { "Content", "Assignment", "Quiz", "Other" })
            {
                Assert.Equal("YES", PostText("addActivity", new { cid = cid, heading = type, type = type }));
            }
            JToken data = Post("getClass/" + cid)["classData"];
            Assert.Equal("Algebra", (string)data["className"]);
            Assert.Equal("Anna Smith", (string)data["classCreator"]);
            Assert.Equal("Content", (string)data["content"].Single()["heading"]);
            Assert.Equal("Assignment", (string)data["assignments"].Single()["heading"]);
            Assert.Equal("Quiz", (string)data["quizzes"].Single()["heading"]);
            Assert.Equal("Other", (string)data["other"].Single()["heading"]);
        }

        /// <summary>
        /// Comments are expected in posting order, each with its author's user type: the teacher's
        /// first, then the student's.
        /// </summary>
        [Fact]
        public void GetActivityHasItsCommentsWithTheirAuthors()
        {
            int teacher = SignUp("t@x.io", "Teacher");
            int cid = NewClass(teacher);
            int act = NewActivity(cid);
            int student = NewStudent(cid, true);
            NewComment(act, teacher);
            NewComment(act, student);
            JToken activity = Post("getActivity", act)["activity"];
            Assert.Equal("Week 1", (string)activity["heading"]);
            Assert.Equal(new[] { "Welcome:Teacher", "Welcome:Student" }, activity["comments"].Select(c => c["comment"] + ":" + c["userType"]));
        }

        /// <summary>
        /// Only accepted students are listed, with their signup email.
        /// </summary>
        [Fact]
        public void GetClassStudentsListsEnrolledStudents()
        {
            int cid = NewClass(SignUp("t@x.io", "Teacher"));
            int student = NewStudent(cid, true);
            JToken s = Post("getClassStudents", cid)["students"].Single();
            Assert.Equal(student, (int)s["uid"]);
            Assert.Equal("s@x.io", (string)s["email"]);
        }

        /// <summary>
        /// A request not yet processed is listed with the asking student's id and email.
        /// </summary>
        [Fact]
        public void GetClassRequestsListsPendingRequests()
        {
            int cid = NewClass(SignUp("t@x.io", "Teacher"));
            int student = NewStudent(cid, false);
            JToken r = Post("getClassRequests", cid)["requests"].Single();
            Assert.Equal(student, (int)r["uid"]);
            Assert.Equal("s@x.io", (string)r["email"]);
        }

        /// <summary>
        /// An accepted student's class list holds just the class joined.
        /// </summary>
        [Fact]
        public void GetStudentClassesListsEnrollments()
        {
            int cid = NewClass(SignUp("t@x.io", "Teacher"));
            int student = NewStudent(cid, true);
            JToken c = Post("getStudentClasses", student)["classes"].Single();
            Assert.Equal(cid, (int)c["cid"]);
            Assert.Equal("Algebra", (string)c["name"]);
        }

        /// <summary>
        /// The teacher's list shows the class with the fields given to addClass.
        /// </summary>
        [Fact]
        public void GetTeacherClassesListsCreatedClasses()
        {
            int teacher = SignUp("t@x.io", "Teacher");
            NewClass(teacher);
            JToken c = Post("getTeacherClasses", teacher)["classes"].Single();
            Assert.Equal("Algebra", (string)c["name"]);
            Assert.Equal("Math", (string)c["dept"]);
        }

        /// <summary>
        /// After the delete the activity reads as null, and deleting its comment gives a null reply
        /// instead of success, so the comment went with it; ActivityDbHandler.deleteActivity
        /// removes the comments before the activity.
        /// </summary>
        [Fact]
        public void DeleteActivityRemovesItAndItsComments()
        {
            int teacher = SignUp("t@x.io", "Teacher");
            int act = NewActivity(NewClass(teacher));
            int comment = NewComment(act, teacher);
            // Delete replies are read raw through Send, so the JSON quotes stay; the acting user's
            // id goes in the body.
            Assert.Equal("\"deleted\"", Send(HttpMethod.Delete, "deleteActivity/" + act, teacher));
            Assert.Equal(JValue.CreateNull(), Post("getActivity", act)["activity"]);
            Assert.Equal("", PostText("deleteComment/" + comment, teacher));
        }

        /// <summary>
        /// The author's delete replies success and leaves the activity with no comments.
        /// </summary>
        [Fact]
        public void DeleteCommentByItsAuthor()
        {
            int teacher = SignUp("t@x.io", "Teacher");
            int act = NewActivity(NewClass(teacher));
            int comment = NewComment(act, teacher);
            Assert.Equal("success", PostText("deleteComment/" + comment, teacher));
            Assert.Empty(Post("getActivity", act)["activity"]["comments"]);
        }

        /// <summary>
        /// An enrolled student can delete neither the teacher's activity, getting wrong user, nor
        /// the teacher's comment, getting failure, and the comment stays.
        /// </summary>
        [Fact]
        public void OnlyTheTeacherDeletesActivitiesAndOnlyTheAuthorDeletesComments()
        {
            int teacher = SignUp("t@x.io", "Teacher");
            int cid = NewClass(teacher);
            int act = NewActivity(cid);
            int student = NewStudent(cid, true);
            int comment = NewComment(act, teacher);
            Assert.Equal("\"wrong user\"", Send(HttpMethod.Delete, "deleteActivity/" + act, student));
            Assert.Equal("failure", PostText("deleteComment/" + comment, student));
            Assert.Single(Post("getActivity", act)["activity"]["comments"]);
        }

        /// <summary>
        /// Accepting enrolls the student and clears the request; declining leaves status 3, and
        /// processing the same request again gives a null reply because no request is left.
        /// </summary>
        [Fact]
        public void ProcessRequestAcceptsOrDeclines()
        {
            int cid = NewClass(SignUp("t@x.io", "Teacher"));
            int accepted = NewStudent(cid, true);
            Assert.Equal(1, UserStatus(accepted, cid));
            Assert.Empty(Post("getClassRequests", cid)["requests"]);
            int declined = SignUp("d@x.io", "Student");
            PostText("requestToJoin?userId=" + declined, cid);
            Assert.Equal("declined", PostText("processRequest?classId=" + cid + "&userId=" + declined, 0));
            Assert.Equal(3, UserStatus(declined, cid));
            Assert.Equal("", PostText("processRequest?classId=" + cid + "&userId=" + declined, 1));
        }

        /// <summary>
        /// After removal the student's status is 3; a second removal and a class id with no row
        /// each get their own reply, the same three cases removeStudent returns as 1, 0 and -1.
        /// </summary>
        [Fact]
        public void RemoveStudentFromClass()
        {
            int cid = NewClass(SignUp("t@x.io", "Teacher"));
            int student = NewStudent(cid, true);
            Assert.Equal("student removed", PostText("removeStudentFromClass?classId=" + cid + "&userId=" + student));
            Assert.Equal(3, UserStatus(student, cid));
            Assert.Equal("student not in class", PostText("removeStudentFromClass?classId=" + cid + "&userId=" + student));
            Assert.Equal("class doesnot exist", PostText("removeStudentFromClass?classId=99&userId=" + student));
        }

        /// <summary>
        /// Login gives each user their classes and no password field; a wrong or empty password
        /// gives uid -1 instead of an error status.
        /// </summary>
        [Fact]
        public void LoginAnswersTeachersStudentsAndWrongPasswords()
        {
            int teacher = SignUp("t@x.io", "Teacher");
            int cid = NewClass(teacher);
            int student = NewStudent(cid, true);
            JToken t = JObject.Parse(Send(HttpMethod.Get, "login?email=t@x.io&pass=secret"))["user"];
            Assert.Equal("Teacher", (string)t["type"]);
            Assert.Equal(cid, (int)t["classes"].Single()["cid"]);
            Assert.Null(t["password"]);
            // Reads the users table directly: no stored password equals the plain text sent at
            // signup.
            Assert.DoesNotContain(new Models.dbEntities().Users, u => u.password == "secret");
            JToken s = JObject.Parse(Send(HttpMethod.Get, "login?email=s@x.io&pass=secret"))["user"];
            Assert.Equal(student, (int)s["uid"]);
            Assert.Equal("Algebra", (string)s["classes"].Single()["name"]);
            Assert.Equal(-1, (int)JObject.Parse(Send(HttpMethod.Get, "login?email=t@x.io&pass=wrong"))["user"]["uid"]);
            Assert.Equal(-1, (int)JObject.Parse(Send(HttpMethod.Get, "login?email=t@x.io&pass="))["user"]["uid"]);
        }

        /// <summary>
        /// An email already taken is refused even for a different user type.
        /// </summary>
        [Fact]
        public void SignupRefusesAnEmailInUse()
        {
            SignUp("t@x.io", "Teacher");
            Assert.Equal("NO", PostText("signup", new { fname = "Other", lname = "Person", email = "t@x.io", type = "Student", password = "x" }));
        }

        /// <summary>
        /// Checks through ClassDbHandler itself that addClass also made the teacher an instructor,
        /// since getTeacherClasses reads instructor rows.
        /// </summary>
        [Fact]
        public void AddClassMakesTheTeacherItsInstructor()
        {
            int teacher = SignUp("t@x.io", "Teacher");
            int cid = NewClass(teacher);
            Assert.Equal(cid, new Models.ClassDbHandler().getTeacherClasses(teacher).Single().cl.Id);
        }

        /// <summary>
        /// The activity's desc comes back in the class view under content, and its type through
        /// getActivity.
        /// </summary>
        [Fact]
        public void AddActivityIsListedInItsClass()
        {
            int cid = NewClass(SignUp("t@x.io", "Teacher"));
            int act = NewActivity(cid);
            Assert.Equal("Read it", (string)Post("getClass/" + cid)["classData"]["content"].Single()["content"]);
            Assert.Equal("Content", (string)Post("getActivity", act)["activity"]["type"]);
        }

        /// <summary>
        /// userName joins fname and lname with no space, unlike classCreator in the class and
        /// search replies.
        /// </summary>
        [Fact]
        public void AddCommentToAnActivity()
        {
            int teacher = SignUp("t@x.io", "Teacher");
            int act = NewActivity(NewClass(teacher));
            Assert.Equal("success", PostText("addComment?activityId=" + act + "&userId=" + teacher, "Welcome"));
            JToken c = Post("getActivity", act)["activity"]["comments"].Single();
            Assert.Equal(teacher, (int)c["userId"]);
            Assert.Equal("AnnaSmith", (string)c["userName"]);
        }

        /// <summary>
        /// Search matches any part of the name, here lgeb inside Algebra, and gives an empty list
        /// when nothing matches.
        /// </summary>
        [Fact]
        public void SearchClassesByPartOfTheName()
        {
            NewClass(SignUp("t@x.io", "Teacher"));
            JToken c = Post("searchClasses?query=lgeb")["classes"].Single();
            Assert.Equal("Algebra", (string)c["classname"]);
            Assert.Equal("Anna Smith", (string)c["classCreator"]);
            Assert.Empty(Post("searchClasses?query=History")["classes"]);
        }

        /// <summary>
        /// The status steps from 3 with no request, to 2 while the request is pending, to 1 once it
        /// is accepted.
        /// </summary>
        [Fact]
        public void GetClassByUserGivesTheUserStatus()
        {
            int cid = NewClass(SignUp("t@x.io", "Teacher"));
            int student = SignUp("s@x.io", "Student");
            Assert.Equal(3, UserStatus(student, cid));
            PostText("requestToJoin?userId=" + student, cid);
            Assert.Equal(2, UserStatus(student, cid));
            PostText("processRequest?classId=" + cid + "&userId=" + student, 1);
            Assert.Equal(1, UserStatus(student, cid));
        }

        /// <summary>
        /// YES here means the email is already in use, NO that it is free.
        /// </summary>
        [Fact]
        public void EmailCheckSaysWhetherTheEmailIsTaken()
        {
            SignUp("t@x.io", "Teacher");
            Assert.Equal("YES", PostText("emailCheck?email=t@x.io"));
            Assert.Equal("NO", PostText("emailCheck?email=new@x.io"));
        }

        /// <summary>
        /// A repeat request and a request to class 99 both reply Failure.
        /// </summary>
        [Fact]
        public void RequestToJoinOnlyOnce()
        {
            int cid = NewClass(SignUp("t@x.io", "Teacher"));
            int student = SignUp("s@x.io", "Student");
            Assert.Equal("Success", PostText("requestToJoin?userId=" + student, cid));
            Assert.Equal("Failure", PostText("requestToJoin?userId=" + student, cid));
            Assert.Equal("Failure", PostText("requestToJoin?userId=" + student, 99));
        }

        /// <summary>
        /// The new password works at login and is not stored as typed; user 99 gets NO.
        /// </summary>
        [Fact]
        public void UpdateProfileChangesNameAndPassword()
        {
            int user = SignUp("t@x.io", "Teacher");
            Assert.Equal("YES", PostText("updateProfile", new { Id = user, fname = "Maria", lname = "Jones", password = "new" }));
            Assert.Equal("Maria", (string)JObject.Parse(Send(HttpMethod.Get, "login?email=t@x.io&pass=new"))["user"]["fname"]);
            Assert.NotEqual("new", new Models.UserDbHandler().getUserInfo(user).password);
            Assert.Equal("NO", PostText("updateProfile", new { Id = 99, fname = "Maria", lname = "Jones", password = "new" }));
        }

        /// <summary>
        /// Changed fields show in the class view, the institution under classInstitiution as
        /// spelled; class 99 gets NO.
        /// </summary>
        [Fact]
        public void UpdateClassChangesItsInfo()
        {
            int cid = NewClass(SignUp("t@x.io", "Teacher"));
            Assert.Equal("YES", PostText("updateClass", new { Id = cid, name = "Geometry", dept = "Maths", institution = "College", desc = "Shapes" }));
            JToken data = Post("getClass/" + cid)["classData"];
            Assert.Equal("Geometry", (string)data["className"]);
            Assert.Equal("College", (string)data["classInstitiution"]);
            Assert.Equal("NO", PostText("updateClass", new { Id = 99, name = "Geometry" }));
        }
    }
}
