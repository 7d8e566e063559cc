/*
 * Checks sign-in through WxCredential against passwords set with PasswordManager, first as stored
 * plain and then after PasswordEncrypter has turned them into salted hashes. It also checks that
 * comparing an employee's rights with another's under CribSecurity leaves the employee's own
 * Primary rights unchanged. The encrypter test works inside a transaction it aborts on purpose by
 * throwing RollBack, then resets the settings cache and confirms the plain password is back.
 */
using System;
using ValviVik.CPPNativeProxy;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.WxUser;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Security;
using ValviVik.PrireZa.Data.Util;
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
            // SetPassword reports success and puts the password on the unsaved employee; the save
            // then writes it.
            Assert.True(new PasswordManager().SetPassword(e, "secret", PasswordManagerBase.PasswordFlags.None));
            e = e.Save();

            // Create takes the employee's id and a password, and IsValid tells whether they match.
            Assert.False(WxCredential.Create(e.Id, "wrong").IsValid);
            Assert.True(WxCredential.Create(e.Id, "secret").IsValid);
        }

        /// <summary>
        /// Thrown only to leave ExecuteInTransaction by an exception, which undoes the encrypter's
        /// writes; the catch below swallows this type and nothing else.
        /// </summary>
        private class RollBack : Exception
        {
        }

        /// <summary>
        /// The password encrypter turns every stored password into its salted hash; the
        /// credential then checks against the hash. Run in one transaction that is rolled back,
        /// since the option and the passwords are the whole database's.
        /// </summary>
        [Fact]
        public void Passwords_encrypted_by_the_password_encrypter_still_refuse_a_wrong_one_and_accept_the_right_one()
        {
            EMPLOYEE e = EMPLOYEE.Create();
            e.LastName = "E" + Guid.NewGuid().ToString("N").Substring(0, 10);
            e.FirstName = "Ann";
            new PasswordManager().SetPassword(e, "secret", PasswordManagerBase.PasswordFlags.None);
            // The plain password is saved before the transaction starts, so it has to survive the
            // rollback.
            e = e.Save();
            try
            {
                TransactionContext.ExecuteInTransaction("Base", ctx =>
                {
                    PasswordEncrypter pe = PasswordEncrypter.Create();
                    pe.EncryptOption = PasswordManagerBase.EncryptionOption.eEncryptSaltedHash;
                    Assert.True(pe.IsValid, pe.BrokenRulesCollection.ToString());
                    // Update(ctx) runs the encrypter inside the transaction, so everything it
                    // rewrites falls under the rollback.
                    pe.Update(ctx);

                    string stored = EMPLOYEE.Get(e.Id).EmployeePassword;
                    Assert.NotEqual("secret", stored);
                    // Read inside the transaction, the stored value is no longer the plain text;
                    // it equals what EncryptPassword gives for this employee id and "secret".
                    Assert.Equal(stored, new PasswordManager().EncryptPassword(e.Id, "secret"));
                    Assert.False(WxCredential.Create(e.Id, "wrong").IsValid);
                    Assert.True(WxCredential.Create(e.Id, "secret").IsValid);
                    throw new RollBack();
                });
            }
            catch (RollBack)
            {
            }
            finally
            {
                // The encrypt option lives in the global settings; the reset runs on any exit so
                // that later reads do not use a cached value taken inside the rolled-back
                // transaction.
                GlobalSettingsCache.Reset();
            }
            // After the rollback, the stored password is the plain text again.
            Assert.Equal("secret", EMPLOYEE.Get(e.Id).EmployeePassword);
        }

        [Fact]
        public void Comparing_rights_under_crib_security_leaves_the_employees_own_primary_rights_as_they_were()
        {
            EMPLOYEE e = EMPLOYEE.Create();
            e.LastName = "H" + Guid.NewGuid().ToString("N").Substring(0, 10);
            e.FirstName = "Ann";
            // The test relies on a FunctionNames row for Transaction and Return Items already
            // being in the database; its permission string joins the two names with a colon.
            FunctionNames returns = FunctionNames.GetFirst("FUNCTIONGRPNAME={0} AND FUNCTIONNAME={1}", "FUNCTIONID", "Transaction", "Return Items");
            // The grant is in Secondary only, so the employee starts without Return Items in
            // Primary.
            e.AddExtPermission(returns.FunctionId, ExtSecurityType.Grant, SecurityScope.Secondary);
            EMPLOYEE target = EMPLOYEE.Create();
            target.LastName = "T" + e.LastName;
            target.FirstName = "Bea";
            Assert.False(e.HasPermission("Transaction:Return Items", SecurityScope.Primary));

            // The result of HasAllPermissions is ignored; the checks that follow look only at what
            // the call leaves behind: Primary still lacks the right and Secondary still has it.
            SwitchedOptions.Run(() => e.HasAllPermissions(target), "CribSecurity");
            Assert.False(e.HasPermission("Transaction:Return Items", SecurityScope.Primary));
            Assert.True(e.HasPermission("Transaction:Return Items", SecurityScope.Secondary));
        }
    }
}
