/*
 * Tests the EMPLOYEE business object against the database. They cover a create, read, update and
 * delete round trip, a transaction context that rolls back when one of its inserts fails, the
 * defaults a new object holds, its validation rules, and how permissions combine from security
 * groups and extended grants or denies. Each test names its rows with Unique so that rows left by
 * earlier runs in the shared database cannot match its queries.
 */
using System;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Security;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>
    /// The ORM (WelsaZa, Csla.WORMapper) and the data layer's EMPLOYEE on the prireza database
    /// that .ci/db makes.
    /// </summary>
    public class DataLayerTests
    {
        /// <summary>
        /// Takes the first ten hex digits of a new GUID, so Unique("L") gives L followed by ten
        /// characters, different on each call; the prefix only tells one test's rows from
        /// another's.
        /// </summary>
        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>
        /// Builds an unsaved EMPLOYEE with both names set, which the rules test shows is enough for
        /// IsValid; callers save it themselves.
        /// </summary>
        private static EMPLOYEE NewEmployee(string last)
        {
            EMPLOYEE e = EMPLOYEE.Create();
            e.LastName = last;
            e.FirstName = "Ann";
            return e;
        }

        [Fact]
        public void Employee_round_trips_with_a_generated_key()
        {
            string last = Unique("L");
            // The test keeps the object that Save returns, because that is the one that carries
            // the generated Id.
            EMPLOYEE e = NewEmployee(last).Save();
            Assert.False(string.IsNullOrEmpty(e.Id));

            // The filter's {0} and {1} are filled from the trailing arguments in order.
            EMPLOYEE found = EMPLOYEE.GetFirst("LASTNAME={0} AND FIRSTNAME={1}", "ID", last, "Ann");
            Assert.Equal(e.Id, found.Id);

            found.FirstName = "Bea";
            found.Save();
            // Reading back by key with Get shows that the new first name reached the database, not
            // just the object in memory.
            Assert.Equal("Bea", EMPLOYEE.Get(e.Id).FirstName);

            // DeleteByKey reports true once it has removed the row, and Exists then confirms the
            // key is gone.
            Assert.True(EMPLOYEE.DeleteByKey(e.Id));
            Assert.False(EMPLOYEE.Exists(e.Id));
        }

        [Fact]
        public void A_failing_save_rolls_back_what_its_transaction_context_wrote()
        {
            string last = Unique("T");
            EMPLOYEE taken = NewEmployee(Unique("K"));
            // taken is saved before the transaction starts, so its key already exists and the
            // later insert under that key has to fail.
            taken = taken.Save();

            EMPLOYEE first = NewEmployee(last);
            EMPLOYEE clash = NewEmployee(last);

            Assert.ThrowsAny<Exception>(() =>
                TransactionContext.ExecuteInTransaction("Base", ctx =>
                {
                    // This insert succeeds on its own, so only a rollback of the whole context can
                    // remove it.
                    first.Update(ctx);
                    clash.Id = taken.Id;   // the same key again: the insert fails
                    clash.Update(ctx);
                }));

            // A count of zero under the shared last name shows that first was undone together with
            // clash; taken was written outside the transaction, so it stays and is deleted by
            // hand.
            Assert.Equal(0, EMPLOYEE.Count("LASTNAME={0}", last));
            EMPLOYEE.DeleteByKey(taken.Id);
        }
    
        [Fact]
        public void A_new_employee_starts_active_restricted_and_stamped()
        {
            EMPLOYEE e = EMPLOYEE.Create();
            // Create alone, with no save, sets these defaults: inactive flag 0, restricted access,
            // zero week-to-date and an add date.
            Assert.Equal((byte)0, e.EmployeeInactive);
            Assert.Equal((byte)EMPLOYEE.AccessOptions.Restricted, e.EmployeeAccessLevel);
            Assert.Equal(0m, e.WeekToDate);
            Assert.True(e.EmployeeAdddate.HasValue);
        }

        [Fact]
        public void Employee_rules_refuse_a_missing_name_and_a_negative_red_flag()
        {
            EMPLOYEE e = NewEmployee(Unique("R"));
            Assert.True(e.IsValid);
            e.WeeklyRedFlag = -1;
            Assert.False(e.IsValid);
            Assert.Contains(e.BrokenRulesCollection, r => r.Property == "WeeklyRedFlag");
            // Setting the flag back to 5 clears its broken rule, so the next check shows the empty
            // FirstName alone making the object invalid.
            e.WeeklyRedFlag = 5;
            e.FirstName = "";
            Assert.False(e.IsValid);
            Assert.Contains(e.BrokenRulesCollection, r => r.Property == "FirstName");
        }

        [Fact]
        public void Employee_permissions_come_from_groups_and_extended_grants_less_denies()
        {
            string grp = Unique("G");
            // The function ids are a random multiple of ten plus 1 or 2. For example, if Next
            // gives 123456, the ids are 1234561 and 1234562, which keeps them apart from the ids
            // of other runs. The largest base, just under 20,000,000, still fits an int.
            int baseId = new Random().Next(100000, 2000000) * 10;
            // Both functions share the random group name, so their permission strings take the
            // form group:function, as in grp + ":Issue".
            foreach (var f in new[] { Tuple.Create(baseId + 1, "Issue"), Tuple.Create(baseId + 2, "Return") })
            {
                FunctionNames fn = FunctionNames.Create();
                fn.FunctionId = f.Item1;
                fn.FunctionGrpName = grp;
                fn.FunctionName = f.Item2;
                fn.Save();
            }
            SecurityGrp g = SecurityGrp.Create();
            g.SecurityGrpName = grp;
            g = g.Save();
            SecurityGrpAccess a = SecurityGrpAccess.Create();
            a.SecurityGrpId = g.SecurityGrpId;
            // The group grants only Return, so Issue can be reached only through an extended
            // grant.
            a.FunctionId = baseId + 2;
            a.Save();
            FunctionNames.OnDatabaseReset("Base");

            // The employee is never saved: its groups and extended permissions are checked on the
            // object in memory.
            EMPLOYEE e = NewEmployee(Unique("P"));
            Assert.False(e.HasPermission(grp + ":Issue", SecurityScope.Primary));
            e.AddExtPermission(baseId + 1, ExtSecurityType.Grant, SecurityScope.Primary);
            Assert.True(e.HasPermission(grp + ":Issue", SecurityScope.Primary));
            Assert.False(e.HasPermission(grp + ":Return", SecurityScope.Primary));

            e.AddSecurityGroup(g, SecurityScope.Primary);
            Assert.True(e.HasPermission(grp + ":Return", SecurityScope.Primary));
            // A group's rights count only in the scope it was added under, so Return holds for
            // Primary but not for Secondary.
            Assert.False(e.HasPermission(grp + ":Return", SecurityScope.Secondary));
            // An extended Deny removes Return in Primary even though the group still grants it
            // there.
            e.AddExtPermission(baseId + 2, ExtSecurityType.Deny, SecurityScope.Primary);
            Assert.False(e.HasPermission(grp + ":Return", SecurityScope.Primary));
        }
    }
}
