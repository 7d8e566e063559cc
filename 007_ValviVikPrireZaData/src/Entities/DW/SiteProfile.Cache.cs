/*
 * Maps site numbers to warehouse sites through one shared static SiteCache. The first ReadCache
 * loads every site under a lock and later reads only look up, until Invalidate drops the map and
 * the next read loads it again.
 */
using System;
using System.Collections.Generic;

namespace ValviVik.PrireZa.Data.DW
{
    public partial class SiteProfile
    {
        /// <summary>
        /// The warehouse's sites by site number, read once and kept until invalidated.
        /// </summary>
        public class SiteCache
        {
            private readonly object _lock = new object();
            private Dictionary<int, SiteProfile> _sites;

            /// <summary>The site with that number, or null.</summary>
            public SiteProfile ReadCache(int siteNo)
            {
                lock (_lock)
                {
                    if (_sites == null)
                    {
                        // Filled in a local and assigned last, so a load that throws leaves _sites
                        // null and the next read retries.
                        Dictionary<int, SiteProfile> d = new Dictionary<int, SiteProfile>();
                        foreach (SiteProfile sp in SiteProfile.GetReadOnlyList(string.Empty, "SITEID"))
                        {
                            // Sites without a number are skipped; if two share a number, the later
                            // one in SITEID order wins.
                            if (sp.SiteNo.HasValue)
                            {
                                d[sp.SiteNo.Value] = sp;
                            }
                        }
                        _sites = d;
                    }
                    SiteProfile result;
                    return _sites.TryGetValue(siteNo, out result) ? result : null;
                }
            }

            /// <summary>The site with that number, or null for no number.</summary>
            public SiteProfile ReadCache(int? siteNo)
            {
                // A null number returns null without loading the cache.
                return siteNo.HasValue ? ReadCache(siteNo.Value) : null;
            }

            public void Invalidate()
            {
                lock (_lock)
                {
                    _sites = null;
                }
            }
        }

        private static readonly SiteCache _siteProfileCache = new SiteCache();

        public static SiteCache SiteProfileCache
        {
            get { return _siteProfileCache; }
        }
    }
}
