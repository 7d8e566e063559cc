/*
 * Supplies the base control-info type with identifiers for menu items by reading each item's Name.
 * Both constructors only forward their arguments to the base.
 */
using System;
using DevExpress.Web.ASPxNavBar;
using DevExpress.Web.ASPxMenu;
using System.Web;
using MapperUtil = Csla.WORMapper.Util;

namespace Advantage.Util
{
  public class MenuControlInfo : WebControlInfo
  {
    public MenuControlInfo(string ctl, Type dataType, MapperUtil.PermissionType perms)
      : base(ctl, dataType, perms)
    {
    }
    public MenuControlInfo(string ctl, string permissions)
      : base(ctl, permissions)
    {
    }

    /// <summary>
    /// The cast throws if the item is not a MenuItem, so only menu items may reach this override.
    /// </summary>
    protected override string GetIDFromItem(object control)
    {
      return ((MenuItem)control).Name;
    }
  }
}
