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
    /// Schema facts of an entity type T.
    /// </summary>
    public abstract class RetrieveBase<T> : WORMapperBusinessBase<T>
        where T : WORMapperBusinessBase<T>
    {
        /// <summary>The schema of T's table: its database key as a SchemaCategory (Base when unknown).</summary>
        public static Util.SchemaCategory GetSchemaCategory()
        {
            Util.SchemaCategory category;
            string key = Cfg.GetDatabaseKey(typeof(T));
            return Enum.TryParse(key, true, out category) ? category : Util.SchemaCategory.Base;
        }
    }
}
