using System;
using System.ComponentModel;
using System.Reflection;

namespace PrireZa.ImportManager.Data.Interfaces
{
	/// <summary>
  /// The <c>CustomField</c> class represents a <i>CustomField</i> entry.
	/// </summary>
  [Serializable]
  public class CustomField
	{
    /// <summary>
    /// Also the indexer key into _ifc, so it must match the parent's field name.
    /// </summary>
    private string _key;
    private string _value;

    // created so that you don't have to keep getting the custom field 
    // collection to update a value
    private IWxCustomFields _ifc;

    #region accessors
    /// <summary>
    /// Get
    /// </summary>
    public string Name { get { return _key; } }

    /// <summary>
    /// Set - uses the interface so you don't have to manage updating the parent business object
    /// </summary>
    public string Value { get { return _ifc[_key]; } set { 
      Type t = _ifc.GetType();
      PropertyInfo[] prop = t.GetProperties();
      PropertyInfo p = _ifc.GetType().GetProperty(_key);
      // Writes straight into the parent object; reads also go live, so nothing is cached here.
      _ifc[_key] = value; 
    } }

    #endregion


    /// <summary>
    /// Constructor, to enable removing a custom field
    /// </summary>
    /// <param name="key"></param>
    /// <param name="ifc"></param>
    public CustomField(string key, IWxCustomFields ifc)
    {
      // A null ifc makes every Value read or write throw NullReferenceException.
      _key = key;
      _ifc = ifc;
    }

	}


  /// <summary>
  /// A list of custom fields
  /// </summary>
  [Serializable]
  public class CustomFieldList : BindingList<CustomField> 
  {
    public CustomFieldList()
    {
    }


  }
}
