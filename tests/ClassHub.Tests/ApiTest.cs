/*
 * Gives each test a new SQLite database in its own temp folder and calls the service in memory
 * with the app's own routes. The folder is set through the process-wide DataDirectory value, so
 * tests run one at a time. Send fails the test on any non-success status and shows the reply; the
 * helpers build on it, each asserting the reply it expects and returning the new id.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using ClassHub;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.SQLite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClassHub.Tests
{
    // Each test gets a fresh SQLite database made from the shipped schema, and calls the service
    // through WebApiConfig's routes on an in-memory HttpServer.
    public abstract class ApiTest
    {
        readonly HttpClient client;

        protected ApiTest()
        {
            // A Guid in the folder name keeps each test's database apart from every other test's.
            string dir = Path.Combine(Path.GetTempPath(), "classhub-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // Connection strings that use |DataDirectory| resolve into this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Path.Combine(dir, "ClassHub.db")))
            {
                connection.Open();
                SQLiteCommand command = connection.CreateCommand();
                // The schema script from the test output folder runs as one command to create the
                // tables.
                command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ClassHub.sql"));
                command.ExecuteNonQuery();
            }
            HttpConfiguration config = new HttpConfiguration();
            WebApiConfig.Register(config);
            // Server errors then carry their exception details, which Send shows in its failed
            // assertion.
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            // The trailing slash makes a relative url such as signup resolve to
            // api/restapi/signup, that is controller restapi and action signup.
            client = new HttpClient(new HttpServer(config)) { BaseAddress = new Uri("http://localhost/api/restapi/") };
        }

        protected string Send(HttpMethod method, string url, object body = null)
        {
            HttpRequestMessage request = new HttpRequestMessage(method, url);
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            HttpResponseMessage response = client.SendAsync(request).Result;
            string text = response.Content == null ? "" : response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, text);
            return text;
        }

        protected JObject Post(string url, object body = null)
        {
            return JObject.Parse(Send(HttpMethod.Post, url, body));
        }

        protected string PostText(string url, object body = null)
        {
            // Turns a JSON reply into plain text: "YES" becomes YES, and a null reply becomes an
            // empty string.
            return JToken.Parse(Send(HttpMethod.Post, url, body)).ToString();
        }

        protected int SignUp(string email, string type)
        {
            Assert.Equal("YES", PostText("signup", new { fname = "Anna", lname = "Smith", email = email, type = type, password = "secret" }));
            return (int)JObject.Parse(Send(HttpMethod.Get, "login?email=" + email + "&pass=secret"))["user"]["uid"];
        }

        // A teacher with one class; returns the class id
        protected int NewClass(int teacher)
        {
            Assert.Equal("YES", PostText("addClass", new { name = "Algebra", instructor = teacher, dept = "Math", institution = "Uni", desc = "Numbers" }));
            // Each test's teacher has one class, so the first one listed is the new one.
            return (int)Post("getTeacherClasses", teacher)["classes"][0]["cid"];
        }

        // A content activity in the class; returns the activity id
        protected int NewActivity(int classId)
        {
            Assert.Equal("YES", PostText("addActivity", new { cid = classId, heading = "Week 1", desc = "Read it", type = "Content" }));
            return (int)Post("getClass/" + classId)["classData"]["content"][0]["activityId"];
        }

        // A comment by the user on the activity; returns the comment id
        protected int NewComment(int activityId, int userId)
        {
            Assert.Equal("success", PostText("addComment?activityId=" + activityId + "&userId=" + userId, "Welcome"));
            // The newest comment is taken to be the last one listed.
            return (int)Post("getActivity", activityId)["activity"]["comments"].Last()["commentId"];
        }

        // A student who asked to join the class and, when accepted, is enrolled; returns the student id
        protected int NewStudent(int classId, bool accepted)
        {
            // The email is fixed, so only one call per test can succeed; a second signup with it
            // is refused.
            int student = SignUp("s@x.io", "Student");
            Assert.Equal("Success", PostText("requestToJoin?userId=" + student, classId));
            if (accepted)
            {
                Assert.Equal("accepted", PostText("processRequest?classId=" + classId + "&userId=" + student, 1));
            }
            return student;
        }

        protected int UserStatus(int userId, int classId)
        {
            // The tests read 1 as enrolled, 2 as a pending request and 3 as neither.
            return (int)JObject.Parse(Send(HttpMethod.Get, "getClassByUser?userId=" + userId + "&classId=" + classId))["userStatus"];
        }
    }
}
