using System;
using System.Collections.Generic;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.WxSecurityMgr.WxEntities
{
    /// <summary>
    /// The crib a site works in, by site id: the site's lowest crib number (any site's when the
    /// site id is empty or the site has no crib; 0 when there is no crib at all). Read once per
    /// site and kept.
    /// </summary>
    public class SiteCache
    {
        private readonly Dictionary<string, int> _cribs = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly object _lock = new object();

        public int ReadCache(string siteId)
        {
            string key = siteId ?? string.Empty;
            lock (_lock)
            {
                int crib;
                if (_cribs.TryGetValue(key, out crib))
                    return crib;
            }

            Crib found = null;
            if (key.Length > 0)
            {
                found = WORMapperBusinessBase<Crib>.GetFirst("SITEID={0}", "CRIB", key);
            }
            if (found == null)
            {
                found = WORMapperBusinessBase<Crib>.GetFirst("CRIB IS NOT NULL", "CRIB");
            }
            int result = found == null ? 0 : found.CribMember;

            lock (_lock)
            {
                _cribs[key] = result;
            }
            return result;
        }

        public void ClearCache()
        {
            lock (_lock)
            {
                _cribs.Clear();
            }
        }
    }
}
