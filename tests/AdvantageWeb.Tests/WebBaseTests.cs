using System;
using System.Collections.Generic;
using System.IO;
using Csla.WORMapper;
using PrireZa.ImportManager.Data;
using PrireZa.Web.Base.Util.Helper;
using ValviVik.PrireZa.Data;
using Xunit;
using WebUtilities = PrireZa.Web.Base.Util.Utilities;
using ImportUtilities = PrireZa.ImportManager.Data.Util.Utilities;

namespace AdvantageWeb.Tests
{
    /// <summary>The web base (006): its import of uploaded files and its property page controller.</summary>
    public class WebBaseTests
    {
        private static string Tag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void An_uploaded_user_table_file_is_staged_then_imported_into_the_live_table()
        {
            string tag = Tag();
            int job = new Random().Next(1000000, 2000000);
            string file = Path.Combine(Path.GetTempPath(), "pUser1-" + tag + ".csv");
            File.WriteAllText(file, "ID,Name,Comments,UserLocalID\r\nU" + tag + ",\"Press, " + tag + "\",from upload,L" + tag + "\r\n");

            XmlHelper.XmlFileSave("pUser1", file);
            WebUtilities.ImportPendingData("pUser1", "DEFAULT", job);

            pUser1 staged = WORMapperBusinessBase<pUser1>.GetFirst("ID={0} AND JOBID={1}", "", "U" + tag, job);
            Assert.NotNull(staged);
            Assert.Equal("Press, " + tag, staged.Name);
            Assert.Equal("DEFAULT", staged.UserSiteID);

            StringWriter xml = new StringWriter();
            ImportUtilities.CreateXmlImport<pUser1>("pUser1", typeof(User1), staged.RecordID.ToString(), xml);
            int count;
            Dictionary<string, Dictionary<string, string>> broken = WebUtilities.CreatePrireZaRecord("pUser1", xml.ToString(), "Import", job.ToString(), out count);

            Assert.Empty(broken);
            User1 live = User1.Get("U" + tag);
            Assert.NotNull(live);
            Assert.Equal("Press, " + tag, live.Name);
            Assert.Equal("L" + tag, live.UserLocalID);
            Assert.Equal((byte?)3, WORMapperBusinessBase<pUser1>.Get(staged.RecordID).PendingRecStatusNo);
        }
    }
}
