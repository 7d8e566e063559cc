/*
 * Generic base for the persistable records, constrained so that T is the deriving class itself,
 * and holding a SchemaCategory chosen at construction.
 */
using System;
using Csla;
using Csla.WORMapper;
using PrireZa.ImportManager.Data.Interfaces;
using System.ComponentModel;

namespace PrireZa.ImportManager.Data
{
    /// <summary>
    /// Class for persistbase code
    /// </summary>
    /// <typeparam name="T">Derived type</typeparam>
    [Serializable()]
    public class PersistBase<T> : RetrieveBase<T>, INotifyPropertyChanged, IDataErrorInfo
        where T : PersistBase<T>
    {
        SchemaCategory _schemaCategory;
        #region Constructor
        public PersistBase()
        {
            _schemaCategory = SchemaCategory.Pending;
        }
        public PersistBase(SchemaCategory category)
        {
            _schemaCategory = category;
        }

        /// <summary>
        /// Leaves _schemaCategory at the enum's default value rather than Pending; pEmployee(bool)
        /// reaches this constructor.
        /// </summary>
        public PersistBase(bool StartTracking)
        {
        }
        #endregion
    }
}
