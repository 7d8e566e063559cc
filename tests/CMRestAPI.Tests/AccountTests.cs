/*
 * Calls AccountController directly. The first test registers a device routing for an employee and
 * shows three things: Login with the right password still returns 401 with "No licence";
 * UnregisterCrib with a wrong password returns an ExceptionResult and keeps the routing; with the
 * right password it returns Ok and deletes it. The second test puts the controller behind a
 * session with no crib. SetCrib must then answer with login info carrying the crib, user, issue
 * permission and a token, and set the crib on the request's session.
 */
using System.Net;
using System.Web.Http.Results;
using CMRestAPI.Controllers;
using CMRestBase;
using ValviVik.PrireZa.Data;
using Xunit;

namespace CMRestAPI.Tests
{
    /// <summary>Sign-in, device registration and the session's crib (AccountController).</summary>
    public class AccountTests
    {
        [Fact]
        public void A_right_password_is_still_refused_by_the_licence_and_unregistering_a_crib_deletes_the_device_routing()
        {
            string tag = RestSession.Tag();
            EMPLOYEE e = RestSession.NewEmployee(tag, "secret");
            Crib crib = RestSession.NewCrib("A" + tag);
            DeviceRouting dr = DeviceRouting.Create();
            // The key comes from MakeKey over the device id, and the later Get calls look the
            // routing up by this same key.
            dr.DeviceRoutingKey = DeviceRouting.MakeKey("d" + tag);
            dr.DeviceId = "d" + tag;
            dr.EmployeeId = e.Id;
            dr.Save();

            var login = new AccountController().Login(new Auth { id = e.Id, password = "secret", deviceid = "d" + tag, appid = "tests", crib = crib.CribMember });
            var refused = Assert.IsType<NegotiatedContentResult<string>>(login);
            Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
            Assert.Contains("No licence", refused.Content);

            var wrong = new AccountController().UnregisterCrib(new Auth { id = e.Id, password = "bad", deviceid = "d" + tag, crib = crib.CribMember });
            Assert.IsType<ExceptionResult>(wrong);
            Assert.NotNull(DeviceRouting.Get(dr.DeviceRoutingKey));

            Assert.IsType<OkResult>(new AccountController().UnregisterCrib(new Auth { id = e.Id, password = "secret", deviceid = "d" + tag, crib = crib.CribMember }));
            Assert.Null(DeviceRouting.Get(dr.DeviceRoutingKey));
        }

        [Fact]
        public void Setting_the_crib_moves_the_session_and_answers_with_a_new_token()
        {
            string tag = RestSession.Tag();
            EMPLOYEE e = RestSession.NewEmployee(tag, "secret");
            Crib crib = RestSession.NewCrib("S" + tag);
            // A null crib starts the session without one, so the last check shows SetCrib is what
            // set it.
            AccountController controller = RestSession.Behind(new AccountController(), e, null);

            var ok = Assert.IsType<OkNegotiatedContentResult<LoginInfo>>(controller.SetCrib(crib.CribMember));
            Assert.Equal(crib.CribMember, ok.Content.Crib);
            Assert.Equal(e.Id, ok.Content.UserId);
            Assert.True(ok.Content.Permissions.Issue);
            Assert.False(string.IsNullOrEmpty(ok.Content.Token));
            // The session sits in Request.Properties under "CmSession"; the expected crib number
            // is cast to int? so both sides compare as one type.
            Assert.Equal((int?)crib.CribMember, ((CMApiSession)controller.Request.Properties["CmSession"]).Crib);
        }
    }
}
