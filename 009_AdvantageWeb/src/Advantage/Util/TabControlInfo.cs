/*
 * Supplies the base control-info type with identifiers for tab pages by reading each page's Name.
 * Both constructors only forward their arguments to the base.
 */
using System;
using DevExpress.Web.ASPxTabControl;
using System.Web;
using MapperUtil = Csla.WORMapper.Util;

namespace Advantage.Util
{
  public class TabControlInfo : WebControlInfo
  {
    public TabControlInfo(string ctl, Type dataType, MapperUtil.PermissionType perms)
      : base(ctl, dataType, perms)
    {
    }
    public TabControlInfo(string ctl, string permissions)
      : base(ctl, permissions)
    {
    }

    /// <summary>
    /// The cast throws if the item is not a TabPage, so only tab pages may reach this override.
    /// </summary>
    protected override string GetIDFromItem(object control)
    {
      return ((TabPage)control).Name;
    }
  }
}
