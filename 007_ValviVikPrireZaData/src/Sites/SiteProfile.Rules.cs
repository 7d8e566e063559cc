using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The tables that name a site (SiteProfile) or a crib (Crib), declared as the referential
    /// rules that SiteFilterManager reads to find each table's site column and parent table.
    /// LEFT_JOIN: the rules only describe the join; deleting a site or crib does nothing to them.
    /// </summary>
    public partial class SiteProfile
    {
        static SiteProfile()
        {
            IMPLEMENT_RELATEDTABLEEX("CRIB", "SITEID", IntegrityRule.LEFT_JOIN);
            IMPLEMENT_RELATEDTABLEEX("EMPLOYEE", "EMPLOYEESITEID", IntegrityRule.LEFT_JOIN);
            IMPLEMENT_RELATEDTABLEEX("PO", "SITEID", IntegrityRule.LEFT_JOIN);
            IMPLEMENT_RELATEDTABLEEX("USER1", "USERSITEID", IntegrityRule.LEFT_JOIN);
            IMPLEMENT_RELATEDTABLEEX("USER2", "USERSITEID", IntegrityRule.LEFT_JOIN);
            IMPLEMENT_RELATEDTABLEEX("USER3", "USERSITEID", IntegrityRule.LEFT_JOIN);
            IMPLEMENT_RELATEDTABLEEX("USER4", "USERSITEID", IntegrityRule.LEFT_JOIN);
            IMPLEMENT_RELATEDTABLEEX("USER5", "USERSITEID", IntegrityRule.LEFT_JOIN);
            IMPLEMENT_RELATEDTABLEEX("USER6", "USERSITEID", IntegrityRule.LEFT_JOIN);
            Crib.DeclareSiteRules();
        }
    }

    public partial class Crib
    {
        internal static void DeclareSiteRules()
        {
            IMPLEMENT_RELATEDTABLEEX("STATION", "CRIB", IntegrityRule.LEFT_JOIN);
            IMPLEMENT_RELATEDTABLEEX("TRANS", "CRIB", IntegrityRule.LEFT_JOIN);
            IMPLEMENT_RELATEDTABLEEX("PODETAIL", "CRIB", IntegrityRule.LEFT_JOIN);
        }
    }
}
