using System.Net;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>The README's start commands bring each web app up under its own ASP.NET pipeline.</summary>
    public class StartTests
    {
        [Fact]
        public void CMRestAPI_answers_through_Web_API()
        {
            using (var app = new WebApp("004_CMRestAPIControllers", 5181))
            {
                var response = app.Client.GetAsync("api/v1/nothing-here").Result;
                Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
                Assert.Contains("No HTTP resource was found", response.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void AdvantageWeb_answers_through_MVC()
        {
            using (var app = new WebApp("009_AdvantageWeb", 5182))
            {
                var response = app.Client.GetAsync("NoSuchController/Index").Result;
                Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
                Assert.Contains("NoSuchController", response.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
