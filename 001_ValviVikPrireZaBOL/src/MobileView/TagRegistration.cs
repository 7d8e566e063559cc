/*
 * Holds a tracking-tag registration for an entity that has linked files, and on save writes it
 * back to that entity and to a MobileView server. A static Create binds the target, builds a
 * serial number from the target's type and key, and runs validation at once. Setting TagID
 * rebuilds a location URL from cached settings. Update then adds or updates a "Location" link,
 * stores the serial number and tag in two custom fields of the target, can register the asset on
 * the server, and finally saves the target in the given transaction. A validation rule asks the
 * server whether the tag is already associated elsewhere.
 */
using System;
using System.Linq;
using Csla;
using Csla.Validation;
using Csla.WORMapper.Util;
using ValviVik.PrireZa;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.MobileView;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using WelsaZa;

namespace ValviVik.PrireZa.BOL.MobileView
{
  [Serializable]
  public class TagRegistration : TransactionableObject<TagRegistration>
  {
    /// <summary>
    /// Keeps the first non-empty serial number assigned, so that a later empty assignment can fall
    /// back to it.
    /// </summary>
    private string _originalSerialNumber;
    private string _originalTagId;
    static PropertyInfo<string> TagIDProperty = RegisterProperty<string>(new PropertyInfo<string>("TagID"));
    public string TagID
    {
      get { return GetProperty<string>(TagIDProperty); }
      set
      {
        // The URL is rebuilt only when the tag really changes, not when the same value is assigned
        // again.
        if (!string.Equals(TagID, value))
        {
          SetProperty<string>(TagIDProperty, value);
          OnTagIDChanged();
        }
      }
    }

    private void OnTagIDChanged()
    {
      var urlMask = GlobalSettingsCache.Get("MV", "LocationURLMask", "http://{0}/asset-manager-web/pages/accessServlet?screenId=locator&searchValue={1}&hideTopMenu=true");
      if (!string.IsNullOrEmpty(urlMask))
      {
        try
        {
          MVLocationURL = string.Format(urlMask, GlobalSettingsCache.Get("MV", "Host", string.Empty), TagID);
        }
        catch { }
      }
    }


    static PropertyInfo<ILinkedFiles> TargetProperty = RegisterProperty<ILinkedFiles>(new PropertyInfo<ILinkedFiles>("Target"));
    public ILinkedFiles Target
    {
      get { return GetProperty<ILinkedFiles>(TargetProperty); }
      protected set { SetProperty<ILinkedFiles>(TargetProperty, value); }
    }

    static PropertyInfo<bool> RegisterTagProperty = RegisterProperty<bool>(new PropertyInfo<bool>("RegisterTag"));
    /// <summary>
    /// This property determines if the Tag/Asset should be registered with MobileView Server.
    ///  It is true by default.
    /// </summary>
    public bool RegisterTag
    {
      get 
      {
        // Defaults to true: if the field was never set, it is loaded as true before it is read.
        if (!FieldManager.FieldExists(RegisterTagProperty))
        {
          LoadProperty(RegisterTagProperty, true);
        }
        return GetProperty<bool>(RegisterTagProperty); 
      }
      set { SetProperty<bool>(RegisterTagProperty, value); }
    }

    static PropertyInfo<bool> AddLocationLinkProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AddLocationLink"));
    public bool AddLocationLink
    {
      get
      {
        return GetProperty<bool>(AddLocationLinkProperty);
      }
      set { SetProperty<bool>(AddLocationLinkProperty, value); }
    }


    static PropertyInfo<string> MVSerialNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("MVSerialNumber"));
    public string MVSerialNumber
    {
      get
      {
        return GetProperty<string>(MVSerialNumberProperty);
      }
      set
      {
        // After "ITEM:42" has been set, assigning null or "" restores "ITEM:42". If the first
        // value assigned is empty, nothing is remembered, and the next non-empty value becomes the
        // fallback.
        if (string.IsNullOrEmpty(_originalSerialNumber)) { _originalSerialNumber = value; }
        if (string.IsNullOrEmpty(value)) { value = _originalSerialNumber; }
        SetProperty<string>(MVSerialNumberProperty, value);
      }
    }


    static PropertyInfo<string> MVLocationURLProperty = RegisterProperty<string>(new PropertyInfo<string>("MVLocationURL"));
    public string MVLocationURL
    {
      get
      {
        return GetProperty<string>(MVLocationURLProperty);
      }
      set { SetProperty<string>(MVLocationURLProperty, value); }
    }


    static PropertyInfo<string> AssetNameProperty = RegisterProperty<string>(new PropertyInfo<string>("AssetName"));
    public string AssetName
    {
      get { return GetProperty<string>(AssetNameProperty); }
      set { SetProperty<string>(AssetNameProperty, value); }
    }

    /// <summary>
    /// The ID of the Target entity, in a string format
    /// </summary>
    public string TargetRecordID
    {
      get
      {
        // A target without IPrimaryKey gives an empty ID, so the serial number ends in a bare
        // colon, such as "ITEM:".
        IPrimaryKey key = Target as IPrimaryKey;
        if (key != null) { return key.GetPrimaryKeyValue().ToString(); }
        return string.Empty;
      }
    }

    /// <summary>
    /// The description of the target entity, if that entity defines one
    /// </summary>
    public string TargetDescription
    {
      get
      {
        IPrimaryDescription itm = Target as IPrimaryDescription;
        if (itm != null) { return itm.PrimaryDescription; }
        return string.Empty;
      }
    }

    protected TagRegistration()
    {
      DisableIEditableObject = true; 
    }

    /// <summary>
    /// Mapped types get fixed prefixes; any other type uses its upper-cased class name. An INVENTRY
    /// with key 42 gives "ITEM:42", and a class Foo with key 7 gives "FOO:7". Rules are checked at
    /// the end, so a new object already reports the empty TagID as broken.
    /// </summary>
    public static TagRegistration Create(ILinkedFiles target)
    {
      var itm = TransactionableObject<TagRegistration>.Create();
      itm.Target = target;
      string objname;
      // determine the  name to use for the SerialNumber
      if (target is INVENTRY) {objname = "ITEM";}
      else if (target is ItemSerial) {objname = "SERIALID";}
      else if (target is STATION) {objname = "CRIBBIN";}
      else { objname = target.GetType().Name.ToUpperInvariant();}
      itm.MVSerialNumber = string.Format("{0}:{1}", objname, itm.TargetRecordID);
      itm.AddLocationLink = true;
      itm.RegisterTag = true;
      itm.ValidationRules.CheckRules();
      return itm;

    }

    /// <summary>
    /// Same as the overload above, but it accepts any object. Target is null when the object is not
    /// ILinkedFiles, and TargetRecordID is then empty.
    /// </summary>
    public static TagRegistration Create(object target)
    {
      var itm = TransactionableObject<TagRegistration>.Create();
      itm.Target = target as ILinkedFiles;
      string objname;
      // determine the  name to use for the SerialNumber
      if (target is INVENTRY) { objname = "ITEM"; }
      else if (target is ItemSerial) { objname = "SERIALID"; }
      else if (target is STATION) { objname = "CRIBBIN"; }
      else { objname = target.GetType().Name.ToUpperInvariant(); }
      itm.MVSerialNumber = string.Format("{0}:{1}", objname, itm.TargetRecordID);
      itm.AddLocationLink = true;
      itm.RegisterTag = true;
      itm.ValidationRules.CheckRules();
      return itm;
    }

    public override void Update(Csla.WORMapper.TransactionContext transaction)
    {
      // A link is written only when it is wanted and a URL has been built. An existing link whose
      // description is "Location", matched without regard to case, is reused, so repeated saves
      // overwrite it instead of adding duplicates.
      if (AddLocationLink && !string.IsNullOrEmpty(MVLocationURL))
      {
        // first attempt to find the Location link, if it exists
        var location = Target.LinkedFilesList.FirstOrDefault(x => string.Equals("Location", x.Description, StringComparison.CurrentCultureIgnoreCase));
        if (location == null)
        {
          // create a new location link to the mobileview system
          location = Target.LinkedFilesList.AddNew();
          location.Description = "Location";
        }
        location.FileName = MVLocationURL;
      }

      ((IWxCustomFields)Target)["UDFMVSerialNumber"] = MVSerialNumber;
      ((IWxCustomFields)Target)["UDFMVTagId"] = TagID;

      // register the tag with MobileView server
      if (RegisterTag)
      {
        // If the connection fails, registration is skipped without an error. Only a failed
        // RegisterNewAsset after a connection throws, which stops Update before the target is
        // saved.
        var mvm = new MobileViewManager();
        if (mvm.Connect())
        {
          if (!mvm.RegisterNewAsset(TagID, MVSerialNumber, AssetName))
          {
            throw new Exception(string.Format("Failed to register new tag {0}\n Try again later or add it manually using MobileView website", TagID));
          }
        }
        mvm.Dispose();
      }

      ((Csla.WORMapper.ISimpleTransaction)Target).Update(transaction);
    }

    protected override void  AddBusinessRules()
    {
      base.AddBusinessRules();
      // TagID must be non-empty and must pass the server association check below.
      ValidationRules.AddRule(CommonRules.StringRequired, TagIDProperty);
      ValidationRules.AddRule(TagAlreadyAssociated, TagIDProperty);
    }


    /// <summary>
    /// Reads the property named in RuleArgs by reflection; null-like values pass. A failed
    /// connection is an error that names the host. An existing asset with a non-zero id is only a
    /// warning that names that asset.
    /// </summary>
    public static bool TagAssetAlreadyExists(object target, RuleArgs e)
    {
      // get the value
      object value = ValviVik.PrireZa.Util.ReflectHelper.GetPropertyValue(target, e.PropertyName);
      if (!WelsaZa.Internals.EntityKey.IsNull(value, false))
      {
        using (var mvm = new MobileViewManager())
        {
        if (!mvm.Connect()) { 
          e.Severity = RuleSeverity.Error;
          e.Description = string.Format("Could not connect to MobileView Server {0}", mvm.Host);
          return false; 
        }
        var asset = mvm.FindAssetByTag(value.ToString());
        if (asset != null && asset.id != 0)
        {
          e.Severity = RuleSeverity.Warning;
          e.Description = string.Format("Tag already assigned to asset: {0}", asset.name);
          return false;
        }
        }
      }
      return true;
    }

    /// <summary>
    /// Any non-null answer from IsTagAssociated is the name of the entity the tag is already tied
    /// to, and fails the rule with error severity. A null or null-like TagID is left to the
    /// required rule.
    /// </summary>
    public static bool TagAlreadyAssociated(object target, RuleArgs e)
    {
      // confirm that the Tag is not already associated with another item
      object value = ValviVik.PrireZa.Util.ReflectHelper.GetPropertyValue(target, e.PropertyName);
      if (!WelsaZa.Internals.EntityKey.IsNull(value, false))
      {
        using (var mvm = new MobileViewManager())
        {
        string assocTo = mvm.IsTagAssociated(value.ToString());
        if (assocTo != null)
        {
          e.Severity = RuleSeverity.Error;
          // already associated with another entity
          e.Description = string.Format("Tag already associated with {0}", assocTo);
          return false;
        }
        }
      }
      return true;
    }


  }

}
