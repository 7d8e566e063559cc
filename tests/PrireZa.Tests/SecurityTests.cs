using System;
using ValviVik.CPPNativeProxy;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>The business layer's sign-in credential over the employee's stored password.</summary>
    public class SecurityTests
    {
        [Fact]
        public void A_credential_refuses_a_wrong_password_and_accepts_the_right_one()
        {
            EMPLOYEE e = EMPLOYEE.Create();
            e.LastName = "S" + Guid.NewGuid().ToString("N").Substring(0, 10);
            e.FirstName = "Ann";
            Assert.True(new PasswordManager().SetPassword(e, "secret", PasswordManagerBase.PasswordFlags.None));
            e = e.Save();

            Assert.False(WxCredential.Create(e.Id, "wrong").IsValid);
            Assert.True(WxCredential.Create(e.Id, "secret").IsValid);
        }
    }
}
