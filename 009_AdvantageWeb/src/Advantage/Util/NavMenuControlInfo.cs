/*
 * Supplies the base control-info type with identifiers for navigation bar items by reading each
 * item's Name. Both constructors only forward their arguments to the base.
 */
using System;
using DevExpress.Web.ASPxNavBar;
using DevExpress.Web.ASPxMenu;
using System.Web;
using MapperUtil = Csla.WORMapper.Util;

namespace Advantage.Util
{
  public class NavMenuControlInfo : WebControlInfo
  {
    public NavMenuControlInfo(string ctl, Type dataType, MapperUtil.PermissionType perms)
      : base(ctl, dataType, perms)
    {
    }
    public NavMenuControlInfo(string ctl, string permissions) 
      : base(ctl, permissions)
    {
    }

    /// <summary>
    /// The cast throws if the item is not a NavBarItem, so only navigation bar items may reach
    /// here.
    /// </summary>
    protected override string GetIDFromItem(object control)
    {
      return ((NavBarItem)control).Name;
    }
  }
}
