using System;
using Csla.WORMapper;
using PrireZa.ImportManager.Data;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>The import manager's staging objects (003) on the prireza database.</summary>
    public class ImportManagerTests
    {
        [Fact]
        public void Pending_employee_loads_from_and_saves_to_the_database()
        {
            Assert.Equal("prireza", DataManager.InitialCatalog);
            string empId = "E" + Guid.NewGuid().ToString("N").Substring(0, 10);
            int job = new Random().Next(1, 1000000);

            pEmployee p = WORMapperBusinessBase<pEmployee>.Create();
            p.JobID = job;
            p.EmpId = empId;
            p.LastName = "Smith";
            p.FirstName = "Ann";
            p = p.Save();
            Assert.NotEqual(0, p.RecordID);
            Assert.Equal("Smith, Ann", p.Name);

            pEmployee found = WORMapperBusinessBase<pEmployee>.GetFirst("EmpId= {0} and JOBID = {1}", "", empId, job);
            Assert.Equal(p.RecordID, found.RecordID);
            found.FirstName = "Bea";
            found.Save();
            Assert.Equal("Smith, Bea", WORMapperBusinessBase<pEmployee>.Get(p.RecordID).Name);

            WORMapperBusinessBase<pEmployee>.DeleteByKey(p.RecordID);
            Assert.False(WORMapperBusinessBase<pEmployee>.Exists(p.RecordID));
        }
    }
}
