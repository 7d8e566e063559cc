// Stand-in for DevExpress.Utils (DevExpress data library): the three-state boolean that the web
// grid column settings take (AllowAutoFilter, AllowAutoFilterTextInputTimer).
namespace DevExpress.Utils
{
    /// <summary>
    /// True, False, or Default (the owner's default applies).
    /// </summary>
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }
}
