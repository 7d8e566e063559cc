/*
 * Gathers the static handlers that loaded classes declare with DatabaseResetAttribute for one
 * database key, sorts them by priority and calls each with that key. Assemblies are scanned again
 * on every call, so assemblies loaded later are included. A handler's exception stops the
 * remaining handlers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Csla.WORMapper.Util
{
    /// <summary>
    /// Runs the handlers that classes declare with DatabaseResetAttribute, in priority order, for
    /// a database key: the app calls Reset after it set up (or switched) the database.
    /// </summary>
    public static class DatabaseReset
    {
        public static void Reset(string databaseKey)
        {
            List<KeyValuePair<DatabaseResetAttribute, MethodInfo>> handlers = new List<KeyValuePair<DatabaseResetAttribute, MethodInfo>>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                // Types that fail to load come back as null entries in e.Types, which the loop
                // below skips.
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null) continue;
                    object[] attrs;
                    try { attrs = t.GetCustomAttributes(typeof(DatabaseResetAttribute), false); }
                    catch (Exception) { continue; }
                    foreach (DatabaseResetAttribute attr in attrs)
                    {
                        // An empty attribute key matches any database; other keys must match
                        // case-insensitively, so "Main" matches "main".
                        if (attr.DatabaseKey.Length > 0 && !string.Equals(attr.DatabaseKey, databaseKey, StringComparison.OrdinalIgnoreCase))
                            continue;
                        // Only a static method taking exactly one string parameter qualifies; any
                        // other shape is skipped silently.
                        MethodInfo m = t.GetMethod(attr.MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
                        if (m != null) handlers.Add(new KeyValuePair<DatabaseResetAttribute, MethodInfo>(attr, m));
                    }
                }
            }
            // List.Sort is not stable, so handlers of equal priority run in no fixed order.
            handlers.Sort((x, y) => ((int)x.Key.Priority).CompareTo((int)y.Key.Priority));
            foreach (KeyValuePair<DatabaseResetAttribute, MethodInfo> h in handlers)
            {
                // Rethrows the handler's own exception instead of the reflection wrapper.
                try { h.Value.Invoke(null, new object[] { databaseKey }); }
                catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            }
        }
    }
}
