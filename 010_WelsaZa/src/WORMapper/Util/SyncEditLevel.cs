using System;
using System.Collections.Generic;

namespace Csla.WORMapper.Util
{
    /// <summary>
    /// An object that keeps the edit levels of the children it adds in step with its own
    /// (its managed properties by name, its field manager and its transactional children).
    /// </summary>
    public interface ISyncEditLevel
    {
        Dictionary<string, Csla.Core.IPropertyInfo> ManagedPropertyTable { get; }
        List<ISimpleTransaction> ActiveChildList { get; }
        Csla.Core.FieldManager.FieldDataManager FieldManager { get; }
        void SyncEditLevel(Csla.Core.IUndoableObject child);
    }

    /// <summary>Text for debug output.</summary>
    public static class Debug
    {
        /// <summary>Type name and key (or id) of a business object, e.g. "EMPLOYEE[E100]".</summary>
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
