using System;

namespace Csla.WORMapper.Util
{
    /// <summary>Kinds of access a PermissionAttribute names.</summary>
    [Flags]
    public enum PermissionType
    {
        None = 0,
        Read = 0x0001,
        View = Read,
        ReadOnly = Read,
        AllowRead = Read,
        List = 0x0002,
        Search = 0x0004,
        Write = 0x0008,
        Edit = Write,
        AllowEdit = Write,
        Create = 0x0010,
        Add = Create,
        AllowAdd = Create,
        CanAdd = Create,
        Delete = 0x0020,
        AllowDelete = Delete
    }

    /// <summary>
    /// Names the security function ("Group:Function") that grants a kind of access to a class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class PermissionAttribute : Attribute
    {
        public PermissionAttribute(PermissionType type, string function)
        {
            Type = type;
            Function = function;
        }

        public PermissionType Type { get; private set; }
        public string Function { get; private set; }

        /// <summary>The function name of a type's attribute of that kind (null if none).</summary>
        public static string GetFunction(System.Type classType, PermissionType type)
        {
            foreach (PermissionAttribute a in classType.GetCustomAttributes(typeof(PermissionAttribute), true))
                if ((a.Type & type) == type && (type != PermissionType.None || a.Type == PermissionType.None)) return a.Function;
            return null;
        }
    }

    /// <summary>Order in which the database-reset handlers run (lower first).</summary>
    public enum ResetPriority
    {
        First = 0,
        FunctionNameCache = 100,
        Finance = 200,
        LocalData = 300,
        Default = 1000,
        Last = 10000
    }

    /// <summary>
    /// Names a static method (taking the database key) of the class that DatabaseReset.Reset
    /// calls when the database of that key is (re)connected. An empty key means any database.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class DatabaseResetAttribute : Attribute
    {
        public DatabaseResetAttribute(string methodName)
            : this(methodName, string.Empty, ResetPriority.Default)
        {
        }

        public DatabaseResetAttribute(string methodName, string databaseKey)
            : this(methodName, databaseKey, ResetPriority.Default)
        {
        }

        public DatabaseResetAttribute(string methodName, string databaseKey, ResetPriority priority)
        {
            MethodName = methodName;
            DatabaseKey = databaseKey ?? string.Empty;
            Priority = priority;
        }

        public string MethodName { get; private set; }
        public string DatabaseKey { get; private set; }
        public ResetPriority Priority { get; private set; }
    }
}
