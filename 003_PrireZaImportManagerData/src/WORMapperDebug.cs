using System;

namespace Csla.WORMapper.Util
{
    /// <summary>
    /// Debug text of a business object for TransactionableObject.DebugOutputEditLevel. Internal to
    /// this assembly, so parts that import both Csla.WORMapper.Util and System.Diagnostics still
    /// get System.Diagnostics.Debug.
    /// </summary>
    internal static class Debug
    {
        /// <summary>Type name and key (or id) of a business object, e.g. "pEmployee[12]".</summary>
        public static string ToString(object obj)
        {
            if (obj == null) return "(null)";
            IPrimaryKey pk = obj as IPrimaryKey;
            object key = null;
            if (pk != null)
            {
                try { key = pk.GetPrimaryKeyValue(); }
                catch (Exception) { key = null; }
            }
            return key == null ? obj.GetType().Name : obj.GetType().Name + "[" + key + "]";
        }
    }
}
