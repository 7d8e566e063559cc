using ValviVik.PrireZa.Data.Util;

namespace PrireZa.Web.Base.Util
{
    /// <summary>
    /// What the crib providers ask of the database schema: whether it is the version 10 schema
    /// (crib security applies only there).
    /// </summary>
    public static class SchemaChangeMgr
    {
        public static bool IsVersion10Compatible
        {
            get { return GlobalSettingsCache.IsLegacyCompatible; }
        }
    }
}
