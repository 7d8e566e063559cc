using System.Net;
using System.Net.Http;
using System.Text;
using PrireZa.Tests;
using Xunit;

namespace CMRestAPI.Tests
{
    /// <summary>The REST service served by stubs/WebHost: what runs before the licence check.</summary>
    public class RestStartTests
    {
        [Fact]
        public void The_served_service_answers_refuses_a_wrong_password_and_a_request_without_token()
        {
            string tag = RestSession.Tag();
            RestSession.NewEmployee(tag, "secret");
            string id = ValviVik.PrireZa.Data.EMPLOYEE.GetFirst("LASTNAME = {0}", "", "R" + tag).Id;
            using (WebApp app = new WebApp("004_CMRestAPIControllers", 5201))
            {
                HttpResponseMessage config = app.Client.GetAsync("api/v1/mobile/options/azureconfig").Result;
                Assert.Equal(HttpStatusCode.OK, config.StatusCode);
                Assert.Contains("login.microsoftonline.com", config.Content.ReadAsStringAsync().Result);

                string auth = "{\"id\":\"" + id + "\",\"password\":\"wrong\",\"deviceid\":\"d" + tag + "\",\"appid\":\"tests\"}";
                HttpResponseMessage login = app.Client.PostAsync("api/v1/mobile/account/login", new StringContent(auth, Encoding.UTF8, "application/json")).Result;
                Assert.Equal(HttpStatusCode.Unauthorized, login.StatusCode);
                Assert.Contains("Invalid user id or password", login.Content.ReadAsStringAsync().Result);

                HttpResponseMessage cribs = app.Client.GetAsync("api/v1/vending/cribs").Result;
                Assert.Equal(HttpStatusCode.Unauthorized, cribs.StatusCode);
            }
        }
    }
}
