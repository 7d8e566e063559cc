using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using PrireZa.Tests;
using ValviVik.CPPNativeProxy;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.Data;
using Xunit;

namespace AdvantageWeb.Tests
{
    /// <summary>The served site (stubs/WebHost): what runs before the licence check.</summary>
    public class SiteStartTests
    {
        [Fact]
        public void The_sign_in_page_is_shown_and_a_wrong_password_is_refused()
        {
            EMPLOYEE e = EMPLOYEE.Create();
            e.LastName = "W" + Guid.NewGuid().ToString("N").Substring(0, 10);
            e.FirstName = "Ann";
            Assert.True(new PasswordManager().SetPassword(e, "secret", PasswordManagerBase.PasswordFlags.None));
            e = e.Save();

            using (var app = new WebApp("009_AdvantageWeb", 5211))
            {
                // [Authorize] sends an anonymous visitor to the sign-in page.
                var home = app.Client.GetAsync("Home/Index").Result;
                Assert.Contains("<h2>Log on</h2>", home.Content.ReadAsStringAsync().Result);
                Assert.Contains("Account/LogOn", home.RequestMessage.RequestUri.ToString());

                var form = new FormUrlEncodedContent(new Dictionary<string, string>
                    { { "UserName", e.Id }, { "Password", "wrong" }, { "RememberMe", "false" } });
                var post = app.Client.PostAsync("Account/LogOn", form).Result;
                string page = post.Content.ReadAsStringAsync().Result;
                Assert.Equal(HttpStatusCode.OK, post.StatusCode);
                Assert.Contains("validation-summary-errors", page);
                Assert.DoesNotContain(".ASPXAUTH", string.Join(";", post.Headers.Contains("Set-Cookie") ? post.Headers.GetValues("Set-Cookie") : new string[0]));
            }
            Assert.NotNull(LoginHistory.GetFirst("EMPLOYEEID={0} AND LOGINEVENTTYPE={1}", "", e.Id, (byte)1));
        }
    }
}
