using System;

namespace ValviVik.PrireZa.Data
{
    public partial class SiteProfile
    {
        /// <summary>
        /// Two site rows are the same site when their SiteIDs match (any case), so a site read
        /// again is found in a list of an employee's sites (HomeController's site switch). Rows
        /// without a SiteID are equal only to themselves.
        /// </summary>
        public override bool Equals(object obj)
        {
            SiteProfile other = obj as SiteProfile;
            if (other == null || SiteID == null || other.SiteID == null)
                return ReferenceEquals(this, obj);
            return string.Equals(SiteID, other.SiteID, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return SiteID == null ? base.GetHashCode() : StringComparer.OrdinalIgnoreCase.GetHashCode(SiteID);
        }
    }
}
