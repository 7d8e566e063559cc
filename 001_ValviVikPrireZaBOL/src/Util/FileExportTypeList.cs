/*
 * Builds a read-only list that maps export file type codes to display text, and picks one of two
 * fixed sets depending on RangerBO.UseDotNetViewer at fetch time. GetList fetches once through the
 * CSLA data portal, which runs DataPortal_Fetch locally, and keeps the result in a static field
 * shared by all callers. Because the set is chosen only when fetching, a change in viewer mode
 * shows up only after InvalidateCache clears the field. DefaultFileExportType returns whichever
 * entry was added first.
 */
namespace ValviVik.PrireZa.BOL.Util
{
  using System;

  using Csla;
  using ValviVik.PrireZa.BOL.Properties;
  using ValviVik.PrireZa.BOL.Ranger;

  [Serializable]
  public class FileExportTypeList : NameValueListBase<string, string>
  {
    #region Factory Methods

    #region Constructor

    private FileExportTypeList()
    {
      // prevent direct creation
    }

    /// <summary>
    /// Null means not yet fetched or just invalidated; otherwise it holds the set chosen at the
    /// last fetch.
    /// </summary>
    private static FileExportTypeList _list;
    /// <summary>
    /// Returns the key of the first entry, so the order of Add calls below decides the default:
    /// "rpt" in viewer mode, "cmr" otherwise.
    /// </summary>
    public static string DefaultFileExportType()
    {
      FileExportTypeList list = FileExportTypeList.GetList();
      if (list.Count > 0)
      {
        return list.Items[0].Key;
      }

      // Both branches of DataPortal_Fetch add entries, so this is reached only if the fetched list
      // somehow ends up empty.
      throw new System.NullReferenceException("No file export types are available");
    }

    /// <summary>
    /// Gets a FileExportTypeList
    /// </summary>
    /// <returns>A Collection.</returns>
    public static FileExportTypeList GetList()
    {
      if (_list == null)
      {
        CriteriaBase c = new NameValueListBase<string, string>.Criteria(typeof(FileExportTypeList));
        _list = DataPortal.Fetch<FileExportTypeList>(c);
      }

      return _list;
    }

    /// <summary>
    /// Call this after anything that changes UseDotNetViewer, or GetList keeps returning the set
    /// chosen at the first fetch.
    /// </summary>
    public static void InvalidateCache()
    {
      _list = null;
    }

    #endregion // Constructor

    #region DataAccess

    [RunLocal]
    protected override void DataPortal_Fetch(object criteria)
    {
      // Change events stay off and the read-only flag is lifted only while the entries are added,
      // and both are restored at the end.
      this.RaiseListChangedEvents = false;
      
      IsReadOnly = false;

      // Viewer mode adds 13 entries and the other mode adds 21. Each display text is a resource
      // string followed by a tag in parentheses; for example, "rpt" shows the IDS_CMR text
      // followed by " (Rpt)".
      if (RangerBO.UseDotNetViewer())
      {
        this.Add(new NameValuePair("rpt", string.Format("{0} (Rpt)", Resources.IDS_CMR)));
        this.Add(new NameValuePair("csv", string.Format("{0} (Csv)", Resources.IDS_CSV)));
        this.Add(new NameValuePair("xls", string.Format("{0} (Xls)", Resources.IDS_EXCEL)));
        this.Add(new NameValuePair("xlst", string.Format("{0} (XlsT)", Resources.IDS_XLSR)));
        this.Add(new NameValuePair("fix", string.Format("{0} (Fix)", Resources.IDS_FIX)));
        this.Add(new NameValuePair("htm", string.Format("{0} (Htm)", Resources.IDS_HTM)));
        // In this set "html" uses the IDS_HTM4 text and the (Htm4) tag, unlike the other set,
        // where it uses IDS_HTM and (Html).
        this.Add(new NameValuePair("html", string.Format("{0} (Htm4)", Resources.IDS_HTM4)));
        this.Add(new NameValuePair("pdf", string.Format("{0} (Pdf)", Resources.IDS_PDF)));
        this.Add(new NameValuePair("rtf", string.Format("{0} (Rtf)", Resources.IDS_RTF)));
        this.Add(new NameValuePair("tabt", string.Format("{0} (TabT)", Resources.IDS_TABT)));
        this.Add(new NameValuePair("txt", string.Format("{0} (Txt)", Resources.IDS_TXT)));
        this.Add(new NameValuePair("doc", string.Format("{0} (Doc)", Resources.IDS_WORD)));
        this.Add(new NameValuePair("xml", string.Format("{0} (Xml)", Resources.IDS_XML)));
      }
      else
      {
        // Several keys share one resource string and differ only in the tag: "cmr" and "rpt" both
        // use IDS_CMR, and "word" and "doc" both use IDS_WORD.
        this.Add(new NameValuePair("cmr", string.Format("{0} (Cmr)", Resources.IDS_CMR)));
        this.Add(new NameValuePair("pdf", string.Format("{0} (Pdf)", Resources.IDS_PDF)));
        this.Add(new NameValuePair("csv", string.Format("{0} (Csv)", Resources.IDS_CSV)));
        this.Add(new NameValuePair("fix", string.Format("{0} (Fix)", Resources.IDS_FIX)));
        this.Add(new NameValuePair("txt", string.Format("{0} (Txt)", Resources.IDS_TXT)));
        this.Add(new NameValuePair("xls", string.Format("{0} (Xls)", Resources.IDS_XLS)));
        this.Add(new NameValuePair("xls7", string.Format("{0} (Xls7)", Resources.IDS_XLS7)));
        this.Add(new NameValuePair("xls7t", string.Format("{0} (Xls7T)", Resources.IDS_XLS7T)));
        this.Add(new NameValuePair("xls8", string.Format("{0} (Xls8)", Resources.IDS_XLS8)));
        this.Add(new NameValuePair("xls97", string.Format("{0} (Xls97)", Resources.IDS_XLS97)));
        this.Add(new NameValuePair("word", string.Format("{0} (Word)", Resources.IDS_WORD)));
        this.Add(new NameValuePair("doc", string.Format("{0} (Doc)", Resources.IDS_WORD)));
        this.Add(new NameValuePair("rtf", string.Format("{0} (Rtf)", Resources.IDS_RTF)));
        this.Add(new NameValuePair("tab", string.Format("{0} (Tab)", Resources.IDS_TAB)));
        this.Add(new NameValuePair("tabt", string.Format("{0} (TabT)", Resources.IDS_TABT)));
        this.Add(new NameValuePair("rpt", string.Format("{0} (Rpt)", Resources.IDS_CMR)));
        this.Add(new NameValuePair("no", string.Format("{0} (No)", Resources.IDS_NOFORMAT)));
        this.Add(new NameValuePair("htm", string.Format("{0} (Htm)", Resources.IDS_HTM)));
        this.Add(new NameValuePair("html", string.Format("{0} (Html)", Resources.IDS_HTM)));
        this.Add(new NameValuePair("htm4", string.Format("{0} (Htm4)", Resources.IDS_HTM4)));
        this.Add(new NameValuePair("xml", string.Format("{0} (Xml)", Resources.IDS_XML)));
      }

      IsReadOnly = true;
      this.RaiseListChangedEvents = true;
    }
    #endregion

    #endregion // Factory Methods
  }
}
