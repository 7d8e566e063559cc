using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// The databases (database keys) the data layer's tables live in: Base holds the crib and
    /// inventory tables.
    /// </summary>
    public enum SchemaCategory
    {
        Base = 0,
        CNS = 1,
        WH = 2,
        Pending = 3,
        MainDatabase = Base
    }
}

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Schema facts of an entity type T, and the custom fields of an entity that has them
    /// (PODETAIL, ItemSerial derive from it).
    /// </summary>
    [Serializable]
    public abstract class RetrieveBase<T> : PersistBase<T>
        where T : PersistBase<T>
    {
        /// <summary>The custom fields of the entity (IWxCustomFields), or null when it has none.</summary>
        public CustomFieldList FieldList
        {
            get
            {
                IWxCustomFields fields = this as IWxCustomFields;
                return fields == null ? null : fields.FieldList;
            }
        }

        /// <summary>The schema of T's table: its database key as a SchemaCategory (Base when unknown).</summary>
        public static Util.SchemaCategory GetSchemaCategory()
        {
            Util.SchemaCategory category;
            string key = Cfg.GetDatabaseKey(typeof(T));
            return Enum.TryParse(key, true, out category) ? category : Util.SchemaCategory.Base;
        }
    }
}
