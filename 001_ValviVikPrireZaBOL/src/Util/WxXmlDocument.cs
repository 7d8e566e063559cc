namespace ValviVik.PrireZa.BOL.Util
{
  /// <summary>
  /// Lets support XML functionality where this class is derived from XMLDocument class
  /// </summary>
  public class WxXmlDocument : ValviVik.PrireZa.Util.WxXmlDocument  
  {
    /// <summary>
    /// Adds nothing; it only exposes the shared XML document under this namespace.
    /// </summary>
    public WxXmlDocument() : base()
    {}
  }
}
