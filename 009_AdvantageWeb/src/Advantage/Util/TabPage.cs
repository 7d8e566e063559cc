/*
 * Declares a handler signature taking a sender object and ConfigureTabEventArgs, returning
 * nothing.
 */
using System.Web.UI;
using DevExpress.Web.ASPxClasses;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxTabControl;

namespace Advantage.Util
{
    public delegate void ConfigureTabPageEventHandler(object sender, ConfigureTabEventArgs args);
}
