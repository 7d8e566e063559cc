/*
 * Supplies the base control-info type with identifiers for site map nodes. Both constructors only
 * forward their arguments to the base.
 */
using System;
using System.Web;
using MapperUtil = Csla.WORMapper.Util;

namespace Advantage.Util
{
  public class SiteMapControlInfo : WebControlInfo
  {
    public SiteMapControlInfo(string ctl, Type dataType, MapperUtil.PermissionType perms)
      : base(ctl, dataType, perms)
    {
    }
    public SiteMapControlInfo(string ctl, string permissions)
      : base(ctl, permissions)
    {
    }

    /// <summary>
    /// A node's Title serves as its ID, so two nodes with the same title get the same ID. Other
    /// item types make the cast throw.
    /// </summary>
    protected override string GetIDFromItem(object control)
    {
      return ((SiteMapNode)control).Title;
    }
  }
}
