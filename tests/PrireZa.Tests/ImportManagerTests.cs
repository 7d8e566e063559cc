/*
 * Tests the import manager's staging objects against the database, through the generic
 * WORMapperBusinessBase calls and raw SQL. The employee test walks one staging row through create,
 * lookup by EmpId and JobID, update and delete, and checks the computed Name along the way. The
 * station test stages pending stations under a fresh job and then saves an ImportingObject for
 * that job; that save brings in the crib and bins. The job status test inserts its rows with SQL
 * and checks that deleting a status removes the job that uses it.
 */
using System;
using Csla.WORMapper;
using PrireZa.ImportManager.Data;
using ValviVik.PrireZa.Data;
using Xunit;
using ImportUtilities = PrireZa.ImportManager.Data.Util.Utilities;

namespace PrireZa.Tests
{
    /// <summary>The import manager's staging objects (003) on the prireza database.</summary>
    public class ImportManagerTests
    {
        [Fact]
        public void Pending_employee_loads_from_and_saves_to_the_database()
        {
            // Fails at once if the tests point at a different catalog.
            Assert.Equal("prireza", DataManager.InitialCatalog);
            string empId = "E" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // A random job ID from 1 to 999999 keeps this run's staging rows apart from others;
            // Random.Next excludes the upper bound.
            int job = new Random().Next(1, 1000000);

            pEmployee p = WORMapperBusinessBase<pEmployee>.Create();
            p.JobID = job;
            p.EmpId = empId;
            p.LastName = "Smith";
            p.FirstName = "Ann";
            // Save returns the stored object with RecordID filled in, so p is replaced by it.
            p = p.Save();
            Assert.NotEqual(0, p.RecordID);
            // Name is built as last name, a comma and first name: Smith and Ann give Smith, Ann.
            Assert.Equal("Smith, Ann", p.Name);

            // The empty string fills the ordering argument, and empId and job fill the two
            // placeholders of the filter.
            pEmployee found = WORMapperBusinessBase<pEmployee>.GetFirst("EmpId= {0} and JOBID = {1}", "", empId, job);
            Assert.Equal(p.RecordID, found.RecordID);
            found.FirstName = "Bea";
            found.Save();
            // Changing only the first name to Bea must change the stored Name to Smith, Bea.
            Assert.Equal("Smith, Bea", WORMapperBusinessBase<pEmployee>.Get(p.RecordID).Name);

            WORMapperBusinessBase<pEmployee>.DeleteByKey(p.RecordID);
            Assert.False(WORMapperBusinessBase<pEmployee>.Exists(p.RecordID));
        }

        [Fact]
        public void A_station_import_makes_the_missing_crib_and_leaves_out_a_bin_whose_primary_bin_is_missing()
        {
            // The tag is upper-cased. Each crib bin is the crib number, a dash, a bin letter and
            // the tag.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            short crib = PrireZa.Tests.FreeKeys.Crib();
            int job = new Random().Next(1, 1000000);
            // The machine row for this job names the crib and carries the name that the missing
            // crib is expected to get.
            Machine m = WORMapperBusinessBase<Machine>.Create();
            m.JobID = job;
            m.MachineName = "M" + tag;
            m.CribNumber = crib;
            m.Save();
            // the primary bin, a bin standing in for it, and one naming a primary bin that is nowhere
            foreach (string[] row in new[] { new[] { "A", "A" }, new[] { "B", "A" }, new[] { "C", "X" } })
                ImportUtilities.CreatePendingRecord<pStation>(new pStation { JobID = job, CribBin = crib + "-" + row[0] + tag,
                    Crib = crib.ToString(), Bin = row[0] + tag, PrimaryCribBin = crib + "-" + row[1] + tag, PendingRecStatusNo = 0 });

            // Saving an ImportingObject for the job runs the import of the rows staged above.
            ImportingObject import = ImportingObject.Create();
            import.JobId = job;
            import.Save();

            // The crib did not exist before, so its name, M plus the tag, must come from the
            // machine row of the same job.
            Assert.Equal("M" + tag, Crib.Get(crib).Name);
            Assert.Equal(crib, STATION.Get(crib + "-A" + tag).Crib);
            Assert.Equal(crib + "-A" + tag, STATION.Get(crib + "-B" + tag).PrimaryCribBin);
            // Bin C names a primary bin X that was neither staged nor stored, so it must not be
            // created.
            Assert.Null(STATION.Get(crib + "-C" + tag));
        }

        [Fact]
        public void Deleting_a_job_status_deletes_the_jobs_in_that_status()
        {
            // Inserts one status whose number is picked at random from the unused numbers 1 to 255
            // and returns it; byte holds that whole range.
            byte status = SQLCommandScalarParamsEx<byte>.ExecuteScalarOn("Pending",
                "INSERT INTO JobStatus (JobStatusNo, JobStatusDescription) SELECT n, {0} FROM generate_series(1, 255) n" +
                " WHERE NOT EXISTS (SELECT 1 FROM JobStatus WHERE JobStatusNo = n) ORDER BY random() LIMIT 1 RETURNING JobStatusNo", "Test status");
            // Adds a job in that status; RETURNING hands back its generated JobID.
            int job = SQLCommandScalarParamsEx<int>.ExecuteScalarOn("Pending",
                "INSERT INTO Job (Name, JobStatus) VALUES ({0}, {1}) RETURNING JobID", "J" + Guid.NewGuid().ToString("N").Substring(0, 8), status);

            // DeleteByKey must report success, and the job in that status must be gone as well.
            Assert.True(WORMapperBusinessBase<JobStatus>.DeleteByKey(status));
            Assert.False(WORMapperBusinessBase<JobStatus>.Exists(status));
            Assert.False(WORMapperBusinessBase<Job>.Exists(job));
        }
    }
}
