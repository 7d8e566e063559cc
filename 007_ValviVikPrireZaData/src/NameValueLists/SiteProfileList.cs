using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.NameValueLists
{
    /// <summary>
    /// The sites: site id and name, from SITEPROFILE.
    /// </summary>
    [Serializable]
    public class SiteProfileList : WORMapperNameValueListBase<string, string, SiteProfile, SiteProfileList>
    {
        private SiteProfileList()
        {
        }
    }
}
