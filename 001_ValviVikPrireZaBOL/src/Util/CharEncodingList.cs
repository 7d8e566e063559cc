/*
 * Builds a read-only list that maps code page numbers to display names, holding only those from a
 * fixed set of code pages that the runtime reports as available. GetList fetches once through the
 * CSLA data portal, which runs DataPortal_Fetch locally, and keeps the result in a static field
 * shared by all callers until InvalidateCache clears it. DefaultCharEncoding reads that cached
 * list.
 */
namespace ValviVik.PrireZa.BOL.Util
{
  using System;
  using System.Text;

  using Csla;

  [Serializable]
  public class CharEncodingList : NameValueListBase<int, string>
  {
    #region Factory Methods

    #region Constructor

    private CharEncodingList()
    {
      // prevent direct creation
    }

    /// <summary>
    /// Null means not yet fetched or just invalidated, so the next GetList call fetches again.
    /// </summary>
    private static CharEncodingList _list;
    public static int DefaultCharEncoding()
    {
      CharEncodingList list = CharEncodingList.GetList();
      if (list.Count > 0)
      {
        // Looks the default up by display name, so it needs code page 28591 to be in the list below;
        // Key fails if it is not.
        return list.Key(Encoding.GetEncoding(28591).EncodingName);
      }

      // Reached when none of the listed code pages is among those Encoding.GetEncodings returns.
      throw new System.NullReferenceException("No CharEncodings available; default CharEncoding can not be returned");
    }

    /// <summary>
    /// Gets a CharEncodingList
    /// </summary>
    /// <returns>A Collection.</returns>
    public static CharEncodingList GetList()
    {
      if (_list == null)
      {
        CriteriaBase c = new NameValueListBase<int, string>.Criteria(typeof(CharEncodingList));
        _list = DataPortal.Fetch<CharEncodingList>(c);
      }

      return _list;
    }

    public static void InvalidateCache()
    {
      _list = null;
    }

    #endregion // Constructor

    #region DataAccess

    [RunLocal]
    protected override void DataPortal_Fetch(object criteria)
    {
      // Change events stay off and the read-only flag is lifted only while the list is filled, and
      // both are restored at the end.
      this.RaiseListChangedEvents = false;
      IsReadOnly = false;

      EncodingInfo[] info = Encoding.GetEncodings();

      foreach (EncodingInfo ei in info)
      {
        // Code pages outside these cases are skipped; the ones kept are added in the order
        // GetEncodings returns them.
        switch (ei.CodePage)
        {
          case 874:
          case 936:
          case 949:
          case 950:
          case 1250:
          case 1251:
          case 1252:
          case 1253:
          case 1254:
          case 1255:
          case 1256:
          case 1257:
          case 20866:
          case 28591:
          case 28592:
          case 28605:
          case 50220:
          case 51949:
          case 52936:
          case 65000:
          case 65001:
            {
              this.Add(new NameValuePair(ei.CodePage, ei.DisplayName));
            }
            break;
        }
      }
      IsReadOnly = true;
      this.RaiseListChangedEvents = true;
    }
    #endregion

    #endregion // Factory Methods
  }
}
