/*
 * A worksheet writer contract: name a sheet, write text and line breaks, then save to a path.
 */
using ValviVik.PrireZa.BOL.Util;

namespace ValviVik.PrireZa.BOL.Util
{
    public interface IExcelWriter
    {
        void Initialize(string WorkSheetName);
        void WriteDataStream(string data);
        void NewLine();
        void SaveAndClose(string filePath);
    }
}
