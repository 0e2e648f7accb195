using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using ClassHub.Models;
using ClassHub.Models.Restapi;
using Newtonsoft.Json.Linq;

namespace ClassHub.Controllers.Api
{
   
    /// <summary>
    /// These actions report most outcomes with status 200 and a marker value, such as the strings
    /// "YES"/"NO", null, or a user id of -1, rather than with HTTP status codes.
    /// </summary>
    public class RestapiController : ApiController
    {
        //Interface declarations to handle database manipulation
        IUserDbHandler userHandler;
        ILoginDbHandler loginHandler;
        IClassDbHandler classHandler;
        IActivityDbHandler activityHandler;
        ICommentDbHandler commentHandler;

        /// <summary>
        /// Builds the concrete database handlers, so a controller made this way works on the real
        /// database.
        /// </summary>
        public RestapiController ()
	    {
            //Default constructor initializing interface handlers
            //Initializes User handler
		        this.userHandler = new UserDbHandler();

            //Initializes Login handler
                this.loginHandler = new LoginDbHandler();

            //Initializes Class handler
                this.classHandler = new ClassDbHandler();
            
            //Initializes Activity handler
                this.activityHandler = new ActivityDbHandler();

            //Initializes Comment handler
                this.commentHandler = new CommentsDbHandler();
	    }

        /// <summary>
        /// Lets callers such as tests supply their own handlers. None are checked for null, so each
        /// one an action uses must be supplied.
        /// </summary>
        public RestapiController(IUserDbHandler userHandler, ILoginDbHandler loginHandler, IClassDbHandler classHandler, IActivityDbHandler activityHandler, ICommentDbHandler commentHandler)
        {
            //Alternative constructor accepting database handler to initialize appropriately
            //Dependency injection, passed through parameters

            //Initializes handler for User database manipulation
            this.userHandler = userHandler;

            //Initializes handler for Login and Signup
            this.loginHandler = loginHandler;

            //Initializes handler for Class database manipulation
            this.classHandler = classHandler;

            //Initializes handler for Activity database manipulation
            this.activityHandler = activityHandler;

            //Initializes handler for Comment database manipulation
            this.commentHandler = commentHandler;
        }


        #region Mobile Android methods
        //Returns specific class info and content/activities
        //Returns information and contents of a class given the classId.
        [HttpPost]
        public HttpResponseMessage getClass([FromUri]int Id)
        {            
            // rclass stays null when the class is not found, so the client gets { classData: null
            // } with status 200 rather than an error status.
            ClassDataWrapper rclass = null;

            //Gets all values from class object
            Class requestedClass = classHandler.getClassInfo(Id);

            if (requestedClass != null)
            {
                //Passes all class values to wrapper
                rclass = new ClassDataWrapper();
                rclass.classId = requestedClass.Id;
                // The creator name is first and last name joined by one space, e.g. "Ann" and
                // "Lee" give "Ann Lee".
                rclass.classCreator = requestedClass.User.fname + " " + requestedClass.User.lname;
                rclass.classDescription = requestedClass.desc;
                rclass.className = requestedClass.name;
                rclass.classDepartment = requestedClass.dept;
                rclass.classInstitiution = requestedClass.institution;

                //Initiaizes lists all contents to display
                rclass.quizzes = new List<ActivityData>();
                rclass.assignments = new List<ActivityData>();
                rclass.content = new List<ActivityData>();
                rclass.other = new List<ActivityData>();

                //Retrieves all contents from class (content, assignments, quizzes, other)
                //Displays all content in a particular order based on recency of creation
                List<Activity> classContentList = activityHandler.getClassContent(Id);
                // Each of the four lists is fetched by its own query and ordered newest first by
                // create_date. Here the conversion passes false, while getActivity passes true for
                // a single activity.
                foreach (var content in classContentList.OrderByDescending(x => x.create_date))
                {
                    rclass.content.Add(ConversionHelper.convertToActivity(content, false));
                       
                }

                // classContentList is reused for each category. Each call replaces the previous
                // list.
                classContentList = activityHandler.getClassAssignments(Id);
                foreach (var content in classContentList.OrderByDescending(x => x.create_date))
                {
                    rclass.assignments.Add(ConversionHelper.convertToActivity(content, false));
                }

                classContentList = activityHandler.getClassQuizzes(Id);
                foreach (var content in classContentList.OrderByDescending(x => x.create_date))
                {
                    rclass.quizzes.Add(ConversionHelper.convertToActivity(content, false));
                }

                classContentList = activityHandler.getClassOther(Id);
                foreach (var content in classContentList.OrderByDescending(x => x.create_date))
                {
                    rclass.other.Add(ConversionHelper.convertToActivity(content, false));
                }
                
            }

            //Displays required results
            return Request.CreateResponse(HttpStatusCode.OK, new { classData = rclass });
        }

        //Gets specific content/activity information based on provided id
        [HttpPost]
        public HttpResponseMessage getActivity([FromBody] int id)
        {
            //gets specific content/activity information based on provided id
            //returns content information from the content object from database. 
            ActivityData rdata = new ActivityData();
                
           
            
            //Gets content from database
            Activity a = activityHandler.getActivity(id);

            //Converts activity to original format
            rdata = ConversionHelper.convertToActivity(a, true);
           
            //Diaplays information
            return Request.CreateResponse(HttpStatusCode.OK, new { activity = rdata });  
        
        }

        //Gets all students in a specified from database class based on provided class id
        [HttpPost]
        public HttpResponseMessage getClassStudents([FromBody] int id)
        {
            //Gets all students in special class requested.
            //Required cid(classId) parameter returns list of students and their respective emails

            try
            {
                //Gets list of enrollments for specific class
               List<Enrollment> students = classHandler.getClassEnrollments(id);
                
                //If no students returns null
                if (students == null) return null;

                //Returns users associated with the respective class in the enrollment
                var studentsInfo = students.Select(x => x.User);

                //Displays all necessary information
                var studentsData = studentsInfo.Select(x => new { name = x.fname + " " + x.lname, uid = x.Id, str = x.type, email = x.email });
           
                //Displays records
                return Request.CreateResponse(HttpStatusCode.OK, new { students = studentsData });
            }
            catch (Exception)
            {
                // Any exception while loading the enrollments or their users gives a null response
                // instead of an error.
                return null;
            }
        }

        //Gets all requests to join a class
        [HttpPost]
        public HttpResponseMessage getClassRequests([FromBody] int id)
        {
            //Checks if class exists
                //cid(classId) is required
                Class cl = classHandler.getClassInfo(id);
                // A missing class answers null. Each request's user supplies the name and email
                // shown.
                if (cl == null) return null;

                //Gets list of requests associated with specific class
                var requests = cl.Requests.Select(x => new { Request_id = x.Id, cid = x.cid, uid = x.uid, name = x.User.fname + " " + x.User.lname, email = x.User.email,userId = x.User.Id });

                //Dispalys all requests
                return Request.CreateResponse(HttpStatusCode.OK, new { requests = requests });
            
        }

        //Gets all classes specific to the student requesting. 
        [HttpPost]
        public HttpResponseMessage getStudentClasses([FromBody] int id)
        {
            //Checks if user exists 
            //Required uid(userId) 
            User user = userHandler.getUserInfo(id);
            // A missing user answers null. Class details come through each enrollment's Class.
            if (user == null) return null;

            //Gets all major attributes associated a user's enrollments (class)         
            var enrlclasses = user.Enrollments
                .Select(x => new { cid = x.cid, name = x.Class.name, notifications = x.notifications, description = x.Class.desc, dept = x.Class.dept, institution = x.Class.institution });

            //Dispalys all necessary information        
            return Request.CreateResponse(HttpStatusCode.OK, new { classes = enrlclasses });

        }

        //Gets all classes specific to teacher requesting
        [HttpPost]
        public HttpResponseMessage getTeacherClasses([FromBody] int id)
        {

            //Checks if user exists
            //Required uid(userId)
            User user = userHandler.getUserInfo(id);
            // A missing user answers null. A teacher's classes are those in user.Classes.
            if (user == null) return null;

            //Gets all attributes associated with a class 
            var userClass = user.Classes
                           .Select(x => new { cid = x.Id, name = x.name, description = x.desc, dept = x.dept, institution = x.institution});

            //Displays all necessary information
            return Request.CreateResponse(HttpStatusCode.OK, new { classes = userClass });
        }

        //Handles deleting specific content from database
        [HttpDelete]
        public string deleteActivity([FromBody] int userId, [FromUri] int id)
        {

            //Checks if content exists
            Activity a = activityHandler.getActivity(id);
            if (a == null) return null;

            //Makes sure that no one but the teacher of the class can delete content
            if(a.Class.User.Id == userId)
            {
                activityHandler.deleteActivity(a);
                return "deleted";
            }
            else
            return "wrong user";
            
            
        }

        //Handles deleting comment from database
        [HttpPost]
        public string deleteComment([FromBody] int userId, int id)
        {
            //Checks if comment exists
            Comment comment = commentHandler.getComment(id);
            if (comment == null) return null;

            //Checks if user who wants to delete the comment is the same as the one that posted it.
            if(comment.uid == userId)
            {
                commentHandler.deleteComment(id);
                return "success";
            }

            return "failure";
        }

        //Handles responding to a student's request to join a class
        [HttpPost]
        public string processRequest([FromBody] int acceptReject, int classId, int userId)
        {
            //Checks if class exists
            Class cl = classHandler.getClassInfo(classId);
            // The class is checked before the user, and each failure has its own message.
            if (cl == null) return "class doesn't exist";

            //Checks if user exists
            User user = userHandler.getUserInfo(userId);
            if (user == null) return "user doesn't exist";

            //Checks request associated with class and user
            Request req = classHandler.getStudentRequest(userId, classId);

            //If request exists proceed to either accept or reject the request
            if(req!=null)
            {
                // Only 1 accepts. Every other acceptReject value is treated as a rejection.
                if(acceptReject == 1) //Accept and enroll student into the class
                {
                    // Checking the enrollment first avoids a second enrollment for the same user
                    // and class. Every branch deletes the request, so a processed request never
                    // stays pending.
                    Enrollment en = classHandler.getStudentEnrollment(userId, classId);
                    if(en==null) //Student is currently not enrolled in the class
                    {
                        //Enrolls student
                        Enrollment e = new Enrollment();
                        e.uid = userId;
                        e.cid = classId;
                        // Enrollment and comment timestamps use the server's local time.
                        e.date = System.DateTime.Now;
                        // The enrollment is saved before the request is deleted. If deleteRequest
                        // then fails, a retry finds the enrollment and takes the "already
                        // enrolled" branch, which still removes the request.
                        classHandler.addEnrollment(e);
                        classHandler.deleteRequest(req);
                        return "accepted";
                    }
                    else //Student already enrolled, delete request 
                    { 
                        classHandler.deleteRequest(req);
                        return "already enrolled";
                    }
                }
                else //Reject, delete request from database
                {
                    classHandler.deleteRequest(req);
                    return "declined";
                }
            }

            //Returns null if no request exists.
            return null;
        }

        [HttpPost]
        public string removeStudentFromClass(int classId, int userId)
        {
            User user = userHandler.getUserInfo(userId);
            // The user is checked before the class, so a missing user answers "student doesn't
            // exist" even when the class is also missing.
            if (user == null) return "student doesn't exist";

            // removeStudent reports -1 for a missing class and 1 for a removal. Any other value is
            // reported as the student not being in the class.
            int x = classHandler.removeStudent(classId, userId);

            if(x==-1)
            {
                return "class doesnot exist";
            }

            else if(x==1)
            {
                return "student removed";
            }

            return "student not in class";


        }





        [HttpGet]
        [ActionName("login")]
        public HttpResponseMessage login([FromUri]string email, [FromUri]string pass)
        {

            // The credentials arrive as query parameters of a GET request.
            User user = loginHandler.login(email, pass);
         
            if (user != null)
            {
                //Typed list holding the enrolled classes of a student
                var retrieveUserEnrollments = Enumerable.Empty<object>()
                    .Select(r => new { cid = 0, name = "", notifications = 0, description = "", institution = "", dept = "" }).ToList();

                // The type is matched exactly and case-sensitively against "Teacher" and
                // "Student". Any other value falls through to the failed-login response below.
                if (user.type.Equals("Teacher"))
                {
                    //Passes on all major information from retrieved user from database (Teacher)
                    var teacherClasses = user.Classes
                        .Select(x => new { cid = x.Id, name = x.name , description = x.desc, dept = x.dept, institution = x.institution});
                       
                    
                    var lt = new { uid = user.Id, type = user.type, classes = teacherClasses, fname = user.fname, lname = user.lname, email = user.email };
                    return Request.CreateResponse(HttpStatusCode.OK, new { user = lt });

                }
                else if (user.type.Equals("Student"))
                {
                    
                    //Retrieves information on enrolled classes for students.
                    //EX: Name of class, notifications from class
                    var enrollList = loginHandler.getEnrollments(user.Id);
                    foreach (var item in enrollList)
                    {
                        // This anonymous type must match the empty projection used to create
                        // retrieveUserEnrollments in property names, types and order, or Add will
                        // not accept it. getClassName makes one call per enrollment.
                        retrieveUserEnrollments.Add(new { cid = item.cid, name = loginHandler.getClassName(item.cid), notifications = item.notifications, description = item.Class.desc, institution = item.Class.institution, dept = item.Class.dept });
                    }

                    var ls = new { uid = user.Id, type = user.type, classes = retrieveUserEnrollments, fname = user.fname, lname = user.lname, email = user.email };
                    return Request.CreateResponse(HttpStatusCode.OK, new { user = ls });
                }
            }
            //If the login fails, return a user with Id -1
            user = new User();
            // An id of -1 marks a failed login. The other fields come from a fresh User, so they
            // hold its defaults, and the response is still 200.
            user.Id = -1;
                      
            {
                var newLogin = new { uid = user.Id, type = user.type, fname = user.fname, lname = user.lname, email = user.email, password = user.password };
                return Request.CreateResponse(HttpStatusCode.OK, new { user = newLogin });
            }

        }  
        
        [ActionName("signup")]
        [HttpPost]
        public string signup(JObject jsonData)
        {
            //Retrieves data from Json
            dynamic uObj;

            // Assigning to dynamic lets ToObject bind at run time. Properties missing from the
            // JSON keep the User defaults.
            uObj = jsonData;

            //Creates new user
            User user = uObj.ToObject<User>();

            //Checks signup, if true return yes
            if (!loginHandler.signup(user))
            {
                // Any false from signup gives "NO". No reason is passed back.
                return "NO";

            }
            else
                return "YES";

        }

        //Handles adding a class
        [ActionName("addClass")]
        [HttpPost]
        public string addClass(JObject jsonData)
        {
            //Gets data through JObject
            dynamic cObj;

            //Get data from Json
            cObj = jsonData;
            
            //Converts JObject into Class
            Class csObj = cObj.ToObject<Class>();
                       
            //Adds class to database
            if (classHandler.add(csObj) > 0)
            {
                //Adds teacher as instructor
                Instructor inst = new Instructor();
                // The instructor row reads csObj.Id after add returns, so by then add must have
                // put the new class's id on csObj. The instructor uid comes from the posted JSON's
                // instructor field.
                inst.uid = csObj.instructor;
                inst.cid = csObj.Id;
                // A new instructor starts with zero notifications.
                inst.notifications = 0;
                classHandler.addInstructor(inst);
                
                //Displays Success
                return "YES";

            }
            else
                return "NO";

        }

        //Handles adding Content, Assignment, Quizzes, or Other
        [ActionName("addActivity")]
        [HttpPost]
        public string addActivity(JObject jsonData)
        {
            dynamic activity;

            //Get data from Json
            activity = jsonData;

            //Converts JObject into Activity
            Activity a = activity.ToObject<Activity>();
            

            //Adds activity to database
            if (activityHandler.addActivity(a) > 0)
            {               
                // Any count above zero from addActivity counts as added.
                return "YES";
            }
            else
                return "NO";

        }

        //Handles adding comment w respect to a specific piece of content
        public string addComment([FromBody]string comment, [FromUri]int activityId, [FromUri]int userId)
        {
            //Creates new comment
            Comment c = new Comment();
            c.act = activityId;
            // The comment text is stored in comment1. The activity id goes in act.
            c.comment1 = comment;
            c.uid = userId;
            c.created = System.DateTime.Now;
            //Adds comment to database
            int added = commentHandler.addComment(c);
            // Only a positive count from addComment counts as success.
            if (added > 0)
            {
                return "success";
            }
            return "failure";
        }

        //Search for specific class
        public HttpResponseMessage searchClasses(string query)
        {
            //Retrieves information based on the query from the database
            var retrieveClasses = classHandler.getSearchClasses(query)
                .Select(x => new { classname = x.name, classId = x.Id, classInstitution = x.institution, classCreator = x.User.fname + " " + x.User.lname, classDept = x.dept, classDesc = x.desc });

            //Displays information
            return Request.CreateResponse(HttpStatusCode.OK, new { classes = retrieveClasses });
        }

        /// <summary>
        /// The status is computed from two separate lookups, joined first, then pending request.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage getClassByUser([FromUri]int userId, [FromUri]int classId)
        {
            //Retrieves information on specific class
            Class requestedClass = classHandler.getClassInfo(classId);

            //Retrieves data on whether user has joined a class
            bool joined = classHandler.IsUserJoined(userId, classId);
            // Zero is only a starting value. Each branch below overwrites it, so the client gets 1
            // if joined, 2 if a request is pending, or 3 if neither.
            int status = 0;
            
            if (joined)
            {
                status = 1;
            }
            else if (!joined)
            {
                //Retrieves data on whether user is currently trying to request to join the class itself. 
                //Blocks out the ability to join the class more than once if there is a request pending
                if (classHandler.UserRequestToJoin(userId,classId))
                {
                    status = 2;

                }
                //Enables to joining of a class if there isn't any sort of request status to the class.
                else
                    status = 3;
                
            }

            //Returns all major information about class.
            var retrieveClass = new { classId = classId, className = requestedClass.name, classCreator = requestedClass.User.fname + " " + requestedClass.User.lname, classDesc = requestedClass.desc, classInstitution = requestedClass.institution, classDept = requestedClass.dept, userStatus = status };
            return Request.CreateResponse(HttpStatusCode.OK, retrieveClass);
        }

        /// <summary>
        /// The answers are inverted relative to checkEmail. "NO" means the email is already taken,
        /// "YES" means it is free.
        /// </summary>
        public string emailCheck([FromUri]string email)
        {
            //Checks user's email to see if it already exists in the database.
            if (userHandler.checkEmail(email))
                return "NO";

            return "YES";
        }



        public string requestToJoin([FromBody]int classId, int userId)
        {
            //Retrieves information on whether class exists
            Class requestedClass = classHandler.getClassInfo(classId);
            if (requestedClass == null) return "Failure";

            //Checks if user has already made a request
            if(classHandler.UserRequestToJoin(userId,classId) || classHandler.IsUserJoined(userId,classId))
            {
                // The same "Failure" covers a missing class, a pending request and an existing
                // enrollment, so the client cannot tell them apart.
                return "Failure";
            }

            //Adds the request if the user hasn't sent a request to a matching class nor isn't enrolled in the class itself
            Request req = new Request();
            req.cid = classId;
            req.uid = userId;

            // AddRequest's outcome is not checked, so "Success" is returned once the request is
            // handed to it.
            classHandler.AddRequest(req);

            return "Success";          
        }

        [ActionName("updateProfile")]
        [HttpPost]
        public string updateProfile(JObject jsonData)
        {
            //Parses through specific json sent by post request and creates a new user 
            dynamic uObj;

            uObj = jsonData;
            User user = uObj.ToObject<User>();

            //Inserts the required information to update any sort of user changes made
            //User information output status is either YES or NO, depending on whether it actually updates
            if (userHandler.updateUser(user.Id, user.fname, user.lname, user.password) != null)
            {
                return "YES";

            }
            else
                return "NO";

             
        }

        //Updates class    
        [HttpPost]
        [ActionName("updateClass")]
        public string updateClass(JObject jsonData)
        {
            //Parses through specific json sent by post request and creates class
            dynamic cObj;

            cObj = jsonData;
            Class c = cObj.ToObject<Class>();
            // This builds its own ClassDbHandler, so the classHandler passed to the constructor is
            // not used for this update.
            ClassDbHandler ch = new ClassDbHandler();

            //Inserts the required information to update any sort of user changes made
            //Course information output status is either YES or NO, depending on whether it actually updates
            if (ch.updateClass(c.Id, c.name, c.dept, c.institution, c.desc) != null)
            {
                return "YES";

            }
            else
                return "NO";
        }


        #endregion

    }

 
    }
