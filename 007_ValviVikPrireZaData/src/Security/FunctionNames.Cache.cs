/*
 * Builds, on first use, one shared map for the process. Each FUNCTIONNAMES row gets an ordinal
 * (its position in FUNCTIONID order), each group row is linked to the function rows of its group,
 * and SECURITYGRPACCESS is indexed by security group. GetPermissions sizes a BitArray to that
 * ordinal count. It sets the bits of the employee's live security groups for the scope, ORs in
 * extended grants, then clears extended denies, so a deny overrides both. HasPermission resolves a
 * name to its ordinal. OnDatabaseReset drops the map, and the next use rebuilds it; ordinals can
 * then move, so older bit arrays no longer line up.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Csla.WORMapper;
using Csla.WORMapper.Util;

using ValviVik.PrireZa.Data.Security;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The permission map: every FUNCTIONNAMES row gets an ordinal (in FUNCTIONID order), and an
    /// employee's rights are a BitArray indexed by those ordinals. A row without FUNCTIONNAME is
    /// its group's node: granting it grants every function of the group.
    /// </summary>
    [DatabaseReset("OnDatabaseReset", "Base", ResetPriority.FunctionNameCache)]
    public partial class FunctionNames
    {
        public class Cache
        {
            public class CacheObj
            {
                public FunctionNames _cacheObj;
                public int _ordinal;
                /// <summary>
                /// Filled only for group rows, those with a null FunctionName.
                /// </summary>
                public List<CacheObj> ChildList = new List<CacheObj>();
            }

            /// <summary>
            /// Names match case-insensitively. If two rows share a name or id, the later row
            /// overwrites the earlier entry, while both keep their own ordinals.
            /// </summary>
            private readonly Dictionary<string, CacheObj> _byName = new Dictionary<string, CacheObj>(StringComparer.OrdinalIgnoreCase);
            private readonly Dictionary<int, CacheObj> _byId = new Dictionary<int, CacheObj>();
            /// <summary>
            /// The list index equals each entry's _ordinal.
            /// </summary>
            private readonly List<CacheObj> _byOrdinal = new List<CacheObj>();
            private readonly Dictionary<int, List<int>> _groupFunctions = new Dictionary<int, List<int>>();

            internal Cache()
            {
                // Ordinals are ranks by FUNCTIONID. Ids 10, 20 and 35 become ordinals 0, 1 and 2,
                // and a new row with id 15 shifts the later ordinals at the next load.
                foreach (FunctionNames f in WORMapperBusinessBase<FunctionNames>.GetReadOnlyList(string.Empty, "FUNCTIONID"))
                {
                    CacheObj c = new CacheObj();
                    c._cacheObj = f;
                    c._ordinal = _byOrdinal.Count;
                    _byOrdinal.Add(c);
                    _byId[f.FunctionId] = c;
                    _byName[Name(f)] = c;
                }
                foreach (CacheObj c in _byOrdinal)
                {
                    // Second pass, after all rows exist. Each group row collects every row that
                    // has a FunctionName and a group name that matches case-insensitively, so
                    // group rows never become children.
                    if (c._cacheObj.FunctionName == null)
                    {
                        foreach (CacheObj child in _byOrdinal)
                        {
                            if (child._cacheObj.FunctionName != null
                                && string.Equals(child._cacheObj.FunctionGrpName, c._cacheObj.FunctionGrpName, StringComparison.OrdinalIgnoreCase))
                            {
                                c.ChildList.Add(child);
                            }
                        }
                    }
                }
                // Collects function ids per security group; a repeated id only sets the same bit
                // again.
                foreach (SecurityGrpAccess a in WORMapperBusinessBase<SecurityGrpAccess>.GetReadOnlyList(string.Empty, "SECURITYGRPID"))
                {
                    List<int> list;
                    if (!_groupFunctions.TryGetValue(a.SecurityGrpId, out list))
                    {
                        _groupFunctions[a.SecurityGrpId] = list = new List<int>();
                    }
                    list.Add(a.FunctionId);
                }
            }

            /// <summary>"Group:Function", or "Group" for the group's own row.</summary>
            public static string Name(FunctionNames f)
            {
                // Example: group "Stock" with function "Issue" gives "Stock:Issue"; the group's
                // own row gives "Stock".
                return f.FunctionName == null ? f.FunctionGrpName : f.FunctionGrpName + ":" + f.FunctionName;
            }

            public Dictionary<string, CacheObj> StringLookupTable
            {
                get { return _byName; }
            }

            public int Count
            {
                get { return _byOrdinal.Count; }
            }

            /// <summary>The ordinal of the function; -1 for an unknown id.</summary>
            public int this[int functionId]
            {
                get
                {
                    CacheObj c;
                    // Example: an id absent from FUNCTIONNAMES returns -1.
                    return _byId.TryGetValue(functionId, out c) ? c._ordinal : -1;
                }
            }

            internal CacheObj Find(int functionId)
            {
                CacheObj c;
                return _byId.TryGetValue(functionId, out c) ? c : null;
            }

            internal IEnumerable<int> GroupFunctions(int securityGrpId)
            {
                List<int> list;
                // An unknown group yields a fresh empty list, which grants nothing.
                return _groupFunctions.TryGetValue(securityGrpId, out list) ? list : new List<int>();
            }

            /// <summary>Sets (or clears) the function's bit and, for a group row, its children's.</summary>
            internal void Set(BitArray bits, int functionId, bool value)
            {
                CacheObj c = Find(functionId);
                if (c == null)
                {
                    // An id not in FUNCTIONNAMES is ignored silently.
                    return;
                }
                // bits must hold at least Count entries; GetPermissions allocates exactly
                // cache.Count.
                bits[c._ordinal] = value;
                foreach (CacheObj child in c.ChildList)
                {
                    // Only one level: a group row sets its function rows' bits, never another
                    // group's.
                    bits[child._ordinal] = value;
                }
            }
        }

        private static Cache _cache;
        private static readonly object _cacheLock = new object();

        public static Cache GetCache
        {
            get
            {
                // Reading the field once means that a reset between the null check and the return
                // cannot make the getter return null.
                Cache c = _cache;
                if (c == null)
                {
                    lock (_cacheLock)
                    {
                        // Checked again under the lock so that racing threads build only one
                        // Cache; the database reads run while the lock is held.
                        if (_cache == null)
                        {
                            _cache = new Cache();
                        }
                        c = _cache;
                    }
                }
                return c;
            }
        }

        public static bool IsCacheLoaded
        {
            get { return _cache != null; }
        }

        public static int LoadedCacheSize
        {
            // Same single read of _cache as GetCache.
            get { Cache c = _cache; return c == null ? 0 : c.Count; }
        }

        /// <summary>Drops the map; the next permission check reads FUNCTIONNAMES again.</summary>
        public static void OnDatabaseReset(string databaseKey)
        {
            lock (_cacheLock)
            {
                // Code already holding the old Cache keeps using it; only later GetCache calls
                // rebuild.
                _cache = null;
            }
        }

        /// <summary>
        /// The employee's rights in the scope: the functions of its live security groups of that
        /// scope and its extended grants, less its extended denies.
        /// </summary>
        public static BitArray GetPermissions(EMPLOYEE emp, SecurityScope scope)
        {
            Cache cache = GetCache;
            // Starts all false, sized to the current ordinal count.
            BitArray bits = new BitArray(cache.Count);
            foreach (EmployeeSecurity es in emp.EmployeeSecurityList)
            {
                // Rows pending deletion are skipped. A null ScopeType reads as 0, the Primary
                // scope.
                if (!es.DeferredDelete && es.ScopeType.GetValueOrDefault() == (byte)scope)
                {
                    foreach (int functionId in cache.GroupFunctions(es.SecurityGrpId))
                    {
                        cache.Set(bits, functionId, true);
                    }
                }
            }
            bits.Or(GetPermissions(emp.EmployeeSecurityExtList, ExtSecurityType.Grant, scope));
            BitArray deny = GetPermissions(emp.EmployeeSecurityExtList, ExtSecurityType.Deny, scope);
            // Not() flips the deny array in place and returns it, and And clears those bits.
            // Example: a group grants ordinal 3, an extended grant adds 5 and an extended deny
            // hits 3, leaving only 5 set. Denying a group row also clears its functions.
            bits.And(deny.Not());
            return bits;
        }

        /// <summary>
        /// The functions of the live extended rows of the type and scope.
        /// </summary>
        public static BitArray GetPermissions(IEnumerable<EmployeeSecurityExt> list, ExtSecurityType type, SecurityScope scope)
        {
            Cache cache = GetCache;
            BitArray bits = new BitArray(cache.Count);
            foreach (EmployeeSecurityExt x in list)
            {
                // A null SecurityType reads as 0 and matches neither Deny (1) nor Grant (2), so
                // such a row counts for neither.
                if (!x.DeferredDelete && x.SecurityType.GetValueOrDefault() == (byte)type && x.ScopeType.GetValueOrDefault() == (byte)scope)
                {
                    cache.Set(bits, x.FunctionId, true);
                }
            }
            return bits;
        }

        /// <summary>
        /// Whether the rights hold the named function ("Group:Function" or "Group"); false for an
        /// unknown name.
        /// </summary>
        public static bool HasPermission(BitArray permissions, string functionName)
        {
            Cache.CacheObj c;
            // A null or unknown name gives false; names match case-insensitively.
            if (functionName != null && GetCache.StringLookupTable.TryGetValue(functionName, out c))
            {
                // An ordinal beyond the array gives false, for example with bits built before a
                // reload that added rows.
                return c._ordinal < permissions.Count && permissions[c._ordinal];
            }
            return false;
        }
    }
}
