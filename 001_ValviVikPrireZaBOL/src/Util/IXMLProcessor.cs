/*
 * A custom XML processor takes a parsed document and its file name, and returns a JobDispensation
 * value.
 */
namespace ValviVik.PrireZa.BOL.Util
{
    public enum JobDispensation
    {
        None = 0,
        Delete,
        Move,
        Gone,
        GoneNoLog
    }
    public interface ICustomXMLProcessor
    {
        JobDispensation ProcessXMLDoc(WxXmlDocument xdoc, string fileName);
    }
}
