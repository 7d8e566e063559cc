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
}
