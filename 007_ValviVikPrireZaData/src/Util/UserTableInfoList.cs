using System;
using System.Collections.Generic;
using System.Reflection;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data.Util
{
    public partial class UserTableInfo
    {
        private readonly int _tableIndex;

        /// <summary>
        /// User field n (1..6) as the options set it up, in GLOBALSETTINGS section "UserTable{n}":
        /// Name (the caption; empty means the field is not used), TableEntry (1: values must be
        /// rows of table USER{n}), EmployeeTable (1: the table lists employees) and
        /// BarCodeCharacter (the bar-code prefix of its values).
        /// </summary>
        public UserTableInfo(int tableIndex)
        {
            _tableIndex = tableIndex;
            string section = "UserTable" + tableIndex;
            Name = GlobalSettingsCache.Get(section, "Name", string.Empty);
            IsTableEntry = GlobalSettingsCache.Get(section, "TableEntry", false);
            IsEmployeeTable = GlobalSettingsCache.Get(section, "EmployeeTable", false);
            string bc = GlobalSettingsCache.Get(section, "BarCodeCharacter", string.Empty);
            BarCodeCharacter = string.IsNullOrEmpty(bc) ? '\0' : bc[0];
        }

        /// <summary>1..6.</summary>
        public int TableIndex
        {
            get { return _tableIndex; }
        }

        public string Name { get; private set; }
        public bool IsTableEntry { get; private set; }
        public bool IsEmployeeTable { get; private set; }
        public char BarCodeCharacter { get; private set; }

        /// <summary>The user table ("User1".."User6").</summary>
        public string Table
        {
            get { return "User" + _tableIndex; }
        }

        /// <summary>The user field of records ("User1".."User6").</summary>
        public string FieldName
        {
            get { return "User" + _tableIndex; }
        }

        public string MenuItemText
        {
            get { return string.IsNullOrEmpty(Name) ? Table : Name; }
        }

        /// <summary>1..6 (the N of USERn).</summary>
        public int TableNumber
        {
            get { return _tableIndex; }
        }

        /// <summary>
        /// Whether the rows offered for this field depend on another value of the record (the
        /// section's DependentItem setting); GetFromIDType says which.
        /// </summary>
        public bool IsDependentItem
        {
            get { return GlobalSettingsCache.Get("UserTable" + _tableIndex, "DependentItem", false); }
        }

        /// <summary>What the rows depend on: 1..6 user field 1..6 of the record, 7 its employee (the section's FromIDType setting).</summary>
        public int GetFromIDType
        {
            get { return GlobalSettingsCache.Get("UserTable" + _tableIndex, "FromIDType", 0); }
        }

        /// <summary>
        /// Limits a query of USER{tableNumber} rows to those that USERXREF links to fromId of that
        /// from-ID type: "ID IN (SELECT TOID FROM USERXREF WHERE ...)", joined with AND.
        /// </summary>
        public static void AppendUserDependencyFilter(SQLFilterBuilder filter, string fromId, int fromIDType, int tableNumber)
        {
            if (filter == null)
            {
                return;
            }
            SQLFilterBuilder condition = new SQLFilterBuilder(
                "ID IN (SELECT TOID FROM USERXREF WHERE FROMID = {0} AND FROMIDTYPE = {1} AND TOIDTYPE = {2})",
                fromId ?? string.Empty, fromIDType, tableNumber);
            filter.AppendWhereSQL("AND", condition);
        }

        public bool IsUsed()
        {
            return !string.IsNullOrEmpty(Name);
        }

        /// <summary>
        /// Whether the field is used in that place: it is used at all and the section's UsedIn
        /// flags (UserTableInfo.context bits; every place when not set) name the place.
        /// </summary>
        public bool IsUsed(context usedFlag)
        {
            if (!IsUsed())
            {
                return false;
            }
            int usedIn = GlobalSettingsCache.Get("UserTable" + _tableIndex, "UsedIn", (int)context.fAny);
            return (usedIn & (int)usedFlag) != 0;
        }

        /// <summary>
        /// Whether a value is required in that place: the field is used there and the section's
        /// RequiredIn flags (none when not set) name the place.
        /// </summary>
        public bool IsRequired(context ctx)
        {
            if (!IsUsed(ctx))
            {
                return false;
            }
            int requiredIn = GlobalSettingsCache.Get("UserTable" + _tableIndex, "RequiredIn", 0);
            return (requiredIn & (int)ctx) != 0;
        }

        /// <summary>The entity class of the table's rows: EMPLOYEE for an employee table, else User1..User6.</summary>
        public Type TableObjectType
        {
            get { return IsEmployeeTable ? typeof(EMPLOYEE) : typeof(UserTableInfo).Assembly.GetType("ValviVik.PrireZa.Data." + Table); }
        }

        /// <summary>
        /// The row of the user table with that key (through the table's entity class and its static
        /// Get); null when there is no such row or class.
        /// </summary>
        public object GetObject(object key)
        {
            if (key == null || (key is string && ((string)key).Length == 0))
            {
                return null;
            }
            Type t = typeof(UserTableInfo).Assembly.GetType("ValviVik.PrireZa.Data." + Table.ToUpperInvariant())
                ?? typeof(UserTableInfo).Assembly.GetType("ValviVik.PrireZa.Data." + Table);
            if (t == null)
            {
                return null;
            }
            return ValviVik.PrireZa.Util.MethodCaller.CallMethodIfImplemented(t, "Get", BindingFlags.Public | BindingFlags.Static, key);
        }
    }

    /// <summary>
    /// The six user fields; GlobalList[n - 1] is user field n. Read from the options once, again
    /// after a database reset.
    /// </summary>
    [DatabaseReset("OnDatabaseReset", "Base", ResetPriority.Finance)]
    public class UserTableInfoList : List<UserTableInfo>
    {
        public const int TableCount = 6;
        private static UserTableInfoList _global;

        public static UserTableInfoList GlobalList
        {
            get
            {
                UserTableInfoList list = _global;
                if (list == null)
                {
                    list = new UserTableInfoList();
                    for (int i = 1; i <= TableCount; i++)
                    {
                        list.Add(new UserTableInfo(i));
                    }
                    _global = list;
                }
                return list;
            }
        }

        /// <summary>The user field whose table is tableName ("User1".."User6", any case); null when none.</summary>
        public UserTableInfo this[string tableName]
        {
            get
            {
                foreach (UserTableInfo info in this)
                {
                    if (string.Equals(info.Table, tableName, StringComparison.OrdinalIgnoreCase))
                    {
                        return info;
                    }
                }
                return null;
            }
        }

        public static void OnDatabaseReset(string databaseKey)
        {
            _global = null;
        }
    }
}
