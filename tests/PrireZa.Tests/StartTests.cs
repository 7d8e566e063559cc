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
                // The sign-in page: the one page that forms authentication lets an anonymous visitor reach.
                var response = app.Client.GetAsync("Account/LogOn").Result;
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                Assert.Contains("action=\"/Account/LogOn\"", response.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
