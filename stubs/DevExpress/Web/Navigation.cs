// Stand-in for the items of the DevExpress ASP.NET menu, navigation bar and tab control
// (DevExpress.Web.ASPxMenu.MenuItem, DevExpress.Web.ASPxNavBar.NavBarItem,
// DevExpress.Web.ASPxTabControl.TabPage): Advantage.Util's MenuControlInfo, NavMenuControlInfo
// and TabControlInfo read an item's Name as its permission key. Written from those callers.
namespace DevExpress.Web.ASPxMenu
{
    /// <summary>
    /// One item of a menu, identified by Name.
    /// </summary>
    public class MenuItem
    {
        public MenuItem()
        {
        }

        public MenuItem(string text, string name)
        {
            Text = text;
            Name = name;
        }

        public string Name { get; set; }

        public string Text { get; set; }
    }
}

namespace DevExpress.Web.ASPxNavBar
{
    /// <summary>
    /// One item of a navigation bar group, identified by Name.
    /// </summary>
    public class NavBarItem
    {
        public NavBarItem()
        {
        }

        public NavBarItem(string text, string name)
        {
            Text = text;
            Name = name;
        }

        public string Name { get; set; }

        public string Text { get; set; }
    }
}

namespace DevExpress.Web.ASPxTabControl
{
    /// <summary>
    /// One page of a tab control, identified by Name.
    /// </summary>
    public class TabPage
    {
        public TabPage()
        {
        }

        public TabPage(string text, string name)
        {
            Text = text;
            Name = name;
        }

        public string Name { get; set; }

        public string Text { get; set; }
    }
}
