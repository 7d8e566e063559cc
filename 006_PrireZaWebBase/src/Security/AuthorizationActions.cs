namespace PrireZa.Web.Base.Security
{
    /// <summary>
    /// What HtmlExtensions.HasPermission asks of a field or object.
    /// </summary>
    public enum AuthorizationActions
    {
        ReadProperty,
        WriteProperty,
        ExecuteMethod
    }
}
