using System;
using DevExpress.Web.ASPxNavBar;
using DevExpress.Web.ASPxMenu;
using System.Web;
using mby = Csla.WORMapper.Util;

namespace Advantage.Util
{
  /// <summary>
  /// Navigation bar items are keyed by Name, so renaming an item in markup changes which permission
  /// applies to it.
  /// </summary>
  public class NavMenuControlInfo : WebControlInfo
  {
    public NavMenuControlInfo(string ctl, Type dataType, mby.PermissionType perms)
      : base(ctl, dataType, perms)
    {
    }
    public NavMenuControlInfo(string ctl, string permissions) 
      : base(ctl, permissions)
    {
    }

    protected override string GetIDFromItem(object control)
    {
      return ((NavBarItem)control).Name;
    }
  }
}
