using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>One bar code mapping: a scanned code matching Pattern (whole code) is rewritten with Replacement.</summary>
    public class BarCodeMappingInfo
    {
        public int BarCodeMappingNo { get; set; }
        public string SiteID { get; set; }
        public int SequenceNo { get; set; }
        public string Pattern { get; set; }
        public string Replacement { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// The bar code mappings (BARCODEMAPPING rows) of some sites, in their order (SEQUENCENO);
    /// mappings without a site apply to every site.
    /// </summary>
    [Serializable]
    public class BarCodeMappingList : List<BarCodeMappingInfo>
    {
        /// <summary>The mappings of the sites named (all mappings when none is named).</summary>
        public static BarCodeMappingList GetList(string[] sites)
        {
            List<string> wanted = (sites ?? new string[0]).Where(s => !string.IsNullOrEmpty(s)).Select(s => s.Trim()).ToList();
            SQLFilterBuilder filter = new SQLFilterBuilder();
            if (wanted.Count > 0)
            {
                filter.Append("SITEID IS NULL");
                foreach (string site in wanted)
                {
                    filter.AppendFormat(" OR SITEID={0}", site);
                }
            }
            BarCodeMappingList list = new BarCodeMappingList();
            foreach (BarCodeMapping m in WORMapperBusinessBase<BarCodeMapping>.GetList(filter.GetFilterString(), "SEQUENCENO,BARCODEMAPPINGNO", filter.Parameters))
            {
                list.Add(new BarCodeMappingInfo
                {
                    BarCodeMappingNo = m.BarCodeMappingNo,
                    SiteID = m.SiteID,
                    SequenceNo = m.SequenceNo.GetValueOrDefault(),
                    Pattern = m.BarCodePattern,
                    Replacement = m.Replacement,
                    Description = m.Description,
                });
            }
            return list;
        }
    }

    /// <summary>
    /// Rewrites scanned codes by the bar code mappings: the first mapping (in order) whose
    /// pattern matches the whole code gives the code's new text; a code no mapping matches is
    /// kept. GlobalParser holds the mappings of the current site; it is null when there are none.
    /// </summary>
    public class BarCodeParsingManager
    {
        private static BarCodeParsingManager _global;
        private static bool _loaded;
        private readonly List<KeyValuePair<Regex, string>> _maps = new List<KeyValuePair<Regex, string>>();

        public BarCodeParsingManager(IEnumerable<BarCodeMappingInfo> mappings)
        {
            foreach (BarCodeMappingInfo m in mappings)
            {
                if (!string.IsNullOrEmpty(m.Pattern))
                {
                    _maps.Add(new KeyValuePair<Regex, string>(new Regex("^(?:" + m.Pattern + ")$", RegexOptions.CultureInvariant), m.Replacement ?? string.Empty));
                }
            }
        }

        public static BarCodeParsingManager GlobalParser
        {
            get
            {
                if (!_loaded)
                {
                    string site = ContextHelper.SiteID;
                    BarCodeMappingList list = BarCodeMappingList.GetList(string.IsNullOrEmpty(site) ? new string[0] : new[] { site });
                    _global = list.Count == 0 ? null : new BarCodeParsingManager(list);
                    _loaded = true;
                }
                return _global;
            }
        }

        /// <summary>Forgets the mappings read; the next GlobalParser reads them again.</summary>
        public static void Reset()
        {
            _loaded = false;
            _global = null;
        }

        public string MapBarCode(string code)
        {
            if (string.IsNullOrEmpty(code))
                return code;
            foreach (KeyValuePair<Regex, string> map in _maps)
            {
                if (map.Key.IsMatch(code))
                {
                    return map.Key.Replace(code, map.Value);
                }
            }
            return code;
        }
    }
}
