using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ClassHub.Tests
{
    public class RestapiControllerTests : ApiTest
    {
        [Fact]
        public void Smoke()
        {
            int teacher = SignUp("t@x.io", "Teacher");
            int cid = NewClass(teacher);
            Assert.Equal(1, cid);
        }
    }
}
