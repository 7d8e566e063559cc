using System;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using System.Reflection;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Util
{
  /// <summary>
  /// Provides access to the descriptions of the user fields 1 to 6, looked up
  /// through the table object configured for each user field and cached per field.
  /// </summary>
  [Obsolete("This does not appear to be used")]
  public class UserFieldSet : UserTableDataProxy
  {
    #region Private methods / functions

    private string[] _Descriptions;
    private bool[] _aExcludeUnrestricted;
    private IRecordDescription[] _aRecordDescriptors;

    #endregion

    #region Construction

    /// <summary>
    /// The descriptor cache has 7 slots so indexes 1 to 6 can be used directly; slot 0 goes unused.
    /// </summary>
    public UserFieldSet()
      : base(null)
    {
      // These 6-slot arrays cover indexes 0 to 5, so index 6 would be out of range for them.
      _Descriptions = new string[6];
      _aExcludeUnrestricted = new bool[6];
      _aRecordDescriptors = new IRecordDescription[7];
    }

    #endregion

    # region Additional get-only connections to UserTables retrieving descriptions

    public string GetUserFieldDescription(int nIndex)
    {
      // A cached descriptor is reused only while its key still equals the current field value; a
      // changed value forces a fresh lookup.
      if (null != _aRecordDescriptors[nIndex] && 
        String.Compare(_aRecordDescriptors[nIndex].RecordKey, GetUserFieldValue(nIndex)) == 0)
      {
        return ((IRecordDescription)_aRecordDescriptors[nIndex]).RecordDescription;
      }
      else
      {
        // Looks up the table type configured for this user field, which must have an entry at
        // nIndex.
        Type tableObjectType = ValviVik.PrireZa.Data.Util.UserTableInfoList.GlobalList[nIndex].TableObjectType;

        if (tableObjectType != null)
        {
          // Invokes a static Get on the configured type with the field value when that method
          // exists.
          object result = MethodCaller.CallMethodIfImplemented(
            tableObjectType,
            "Get",
            BindingFlags.Static,
            new object[] { this.GetUserFieldValue(nIndex) });

          // Only IRecordDescription results are cached; any other result leaves the old cache
          // entry and falls through to an empty string.
          if (result is IRecordDescription)
          {
            _aRecordDescriptors[nIndex] = (IRecordDescription)result;
            return ((IRecordDescription)_aRecordDescriptors[nIndex]).RecordDescription;
          }
        }
      }
      // Returned when no table type is configured or the lookup yields no description.
      return String.Empty;
    }

    /// <summary>
    /// called to get the description of userfield 1
    /// </summary>
    public string User1Description
    {
      get
      {
        return GetUserFieldDescription(1);
      }
    }

    /// <summary>
    /// called to get the description of user field 2
    /// </summary>
    public string User2Description
    {
      get
      {
        return GetUserFieldDescription(2);
      }
    }

    /// <summary>
    /// called to retrieve the description of user field 3
    /// </summary>
    public string User3Description
    {
      get
      {
        return GetUserFieldDescription(3);
      }
    }

    /// <summary>
    /// called to retrieve the description of user field 4
    /// </summary>
    public string User4Description
    {
      get
      {
        return GetUserFieldDescription(4);
      }
    }

    /// <summary>
    /// called to retrieve the description of user field 5
    /// </summary>
    public string User5Description
    {
      get
      {
        return GetUserFieldDescription(5);
      }
    }

    // called to retrieve the descritption of user fieid 6
    public string User6Description
    {
      get
      {
        return GetUserFieldDescription(6);
      }
    }

    #endregion
  }
}
