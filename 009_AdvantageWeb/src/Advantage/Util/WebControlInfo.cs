using System;
using MapperUtil = Csla.WORMapper.Util;

namespace Advantage.Util
{
  /// <summary>
  /// A web control (menu, navigation bar, site map, tab control) named Control whose items are
  /// guarded by the security function Permissions: either the function that the data type's
  /// PermissionAttribute names for the permission kind, or the function names given. A derived
  /// class says which text of an item is its key (GetIDFromItem).
  /// </summary>
  public abstract class WebControlInfo
  {
    protected WebControlInfo(string ctl, Type dataType, MapperUtil.PermissionType perms)
      : this(ctl, MapperUtil.PermissionAttribute.GetFunction(dataType, perms))
    {
    }

    protected WebControlInfo(string ctl, string permissions)
    {
      Control = ctl;
      Permissions = permissions;
    }

    public string Control { get; private set; }

    public string Permissions { get; private set; }

    protected abstract string GetIDFromItem(object control);
  }

  /// <summary>
  /// The tab page being configured (ConfigureTabPageEventHandler).
  /// </summary>
  public class ConfigureTabEventArgs : EventArgs
  {
    public ConfigureTabEventArgs(DevExpress.Web.ASPxTabControl.TabPage page)
    {
      Page = page;
    }

    public DevExpress.Web.ASPxTabControl.TabPage Page { get; private set; }
  }
}
