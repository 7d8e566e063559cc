/*
 * Drives the served site over HTTP through a WebApp host and checks what a visitor without a
 * sign-in cookie can reach. The single test seeds a site, a crib on it and an employee whose
 * password is "secret". Anonymous GETs and POSTs must land on Account/LogOn without the action
 * running. A wrong password and a right password refused by the licence must both re-render the
 * sign-in page, with different error text and no .ASPXAUTH cookie. Afterwards a login-history row
 * of event type 1 must exist for the employee.
 */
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
        private static string SignInCookies(HttpResponseMessage answer)
        {
            // Every Set-Cookie value is joined with ";" so one Contains check can look for the
            // forms cookie; with no Set-Cookie header the result is an empty string, so
            // DoesNotContain passes.
            return string.Join(";", answer.Headers.Contains("Set-Cookie") ? answer.Headers.GetValues("Set-Cookie") : new string[0]);
        }

        /// <summary>The sign-in page's error (its validation summary's first line).</summary>
        private static string Refusal(string page)
        {
            // The page must hold a validation summary with a list item: the start skips the 4
            // characters of "<li>", so for "<li>Bad</li>" the substring runs from just past "<li>"
            // up to "</li>" and gives "Bad".
            int start = page.IndexOf("<li>", page.IndexOf("validation-summary-errors")) + 4;
            return page.Substring(start, page.IndexOf("</li>", start) - start);
        }

        [Fact]
        public void Anonymous_requests_end_on_the_sign_in_page_and_a_password_refused_or_a_licence_refused_signs_nobody_in()
        {
            string tag = Behind.Tag();
            // The crib belongs to a new site, and its CribMember builds the crib-bin key the
            // anonymous POST below tries to add.
            Crib crib = Behind.NewCrib(Behind.NewSite(tag).SiteID);
            EMPLOYEE e = EMPLOYEE.Create();
            e.LastName = "W" + Guid.NewGuid().ToString("N").Substring(0, 10);
            e.FirstName = "Ann";
            // SetPassword must succeed before Save, so the stored employee carries the "secret"
            // the second sign-in uses.
            Assert.True(new PasswordManager().SetPassword(e, "secret", PasswordManagerBase.PasswordFlags.None));
            e = e.Save();

            using (var app = new WebApp("009_AdvantageWeb", 5211))
            {
                // Forms authentication sends an anonymous visitor to the sign-in page, before any action runs.
                var home = app.Client.GetAsync("Home/Index").Result;
                Assert.Contains("<h2>Log on</h2>", home.Content.ReadAsStringAsync().Result);
                // RequestMessage.RequestUri is the URL the client ended on, so finding
                // Account/LogOn there shows the request was redirected to the sign-in page.
                Assert.Contains("Account/LogOn", home.RequestMessage.RequestUri.ToString());
                // The key has the crib-bin form "<crib>-<tag>"; if AddNewGridPage had run,
                // STATION.Get would find a row under it.
                string key = crib.CribMember + "-" + tag;
                var save = app.Client.PostAsync("CribBin/AddNewGridPage", new FormUrlEncodedContent(new Dictionary<string, string>
                    { { "CribBin", key }, { "Crib", crib.CribMember.ToString() }, { "Bin", tag } })).Result;
                Assert.Contains("Account/LogOn", save.RequestMessage.RequestUri.ToString());
                Assert.Null(STATION.Get(key));

                var form = new FormUrlEncodedContent(new Dictionary<string, string>
                    { { "UserName", e.Id }, { "Password", "wrong" }, { "RememberMe", "false" } });
                var post = app.Client.PostAsync("Account/LogOn", form).Result;
                // The wrong-password error is kept so the licence refusal below can be shown to be
                // a different message on the same page.
                string wrong = Refusal(post.Content.ReadAsStringAsync().Result);
                Assert.Equal(HttpStatusCode.OK, post.StatusCode);
                Assert.DoesNotContain(".ASPXAUTH", SignInCookies(post));

                // The right password: the licence refuses, shown on the sign-in page, and no sign-in cookie.
                form = new FormUrlEncodedContent(new Dictionary<string, string>
                    { { "UserName", e.Id }, { "Password", "secret" }, { "RememberMe", "false" } });
                // ReturnUrl names Site/Sites; the last check shows that page still redirects,
                // since no sign-in happened.
                post = app.Client.PostAsync("Account/LogOn?ReturnUrl=%2fSite%2fSites", form).Result;
                string refused = post.Content.ReadAsStringAsync().Result;
                Assert.Contains("<h2>Log on</h2>", refused);
                Assert.NotEqual(wrong, Refusal(refused));
                Assert.DoesNotContain(".ASPXAUTH", SignInCookies(post));
                Assert.Contains("Account/LogOn", app.Client.GetAsync("Site/Sites").Result.RequestMessage.RequestUri.ToString());
            }
            // Runs after the host is disposed, against the data store directly, looking for a
            // LoginHistory row with event type 1 for this employee.
            Assert.NotNull(LoginHistory.GetFirst("EMPLOYEEID={0} AND LOGINEVENTTYPE={1}", "", e.Id, (byte)1));
        }
    }
}
