using System;
using System.IO;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// Reads a file of the server (the data portal's side) and gives back its bytes: a name that
    /// is not rooted is taken under the installation's data path (GlobalSettingsCache.DataPath).
    /// </summary>
    [Serializable]
    public class OpenPortalFile : Csla.WORMapper.CommandWithArg<byte[], OpenPortalFile, string>
    {
        protected override void DataPortal_Execute()
        {
            if (string.IsNullOrEmpty(_arg))
            {
                throw new ArgumentException("A file name is required.");
            }
            string path = Path.IsPathRooted(_arg) ? _arg : Path.Combine(GlobalSettingsCache.DataPath ?? string.Empty, _arg);
            _result = File.ReadAllBytes(path);
        }
    }
}
