using System;
using System.Collections.Generic;
using System.Text;

namespace Csla.WORMapper.Util
{
    /// <summary>What deleting (or renaming) a row does to the rows of another table that refer to it.</summary>
    [Flags]
    public enum IntegrityRule
    {
        None = 0,
        /// <summary>Delete the referring rows.</summary>
        Cascade = 0x0001,
        /// <summary>Delete the referring rows (by SQL).</summary>
        SqlCascade = 0x0002,
        /// <summary>Refuse while referring rows exist.</summary>
        SqlRestrict = 0x0004,
        /// <summary>Set the referring column to NULL.</summary>
        SqlSetField = 0x0008,
        /// <summary>Refuse while referring rows exist.</summary>
        Abort = 0x0010,
        /// <summary>The table name is the database's own name (not an entity name).</summary>
        UseBackendName = 0x0020,
        /// <summary>The referring column has no default constraint to keep.</summary>
        DisableDefaultConstraint = 0x0040,
        /// <summary>A child row must exist.</summary>
        EnsureChildRecord = 0x0080,
        /// <summary>Not a referring table but a lookup joined to this one; no delete action.</summary>
        LEFT_JOIN = 0x0100
    }

    /// <summary>
    /// Rows of ForeignTable refer to PrimaryType's key by ForeignColumn; Rule says what a delete
    /// does to them. Conditions (given after "\n" in the column text, e.g. "TableType=1") limit
    /// the rows meant.
    /// </summary>
    [Serializable]
    public class ReferentialIntegrityRule
    {
        private readonly List<string> _conditions = new List<string>();
        private string[] _mergeExclusionColumns = new string[0];

        public ReferentialIntegrityRule(Type primaryType, string foreignTable, string foreignColumnSpec, IntegrityRule rule)
        {
            PrimaryType = primaryType;
            ForeignTable = foreignTable;
            Rule = rule;
            string[] parts = (foreignColumnSpec ?? string.Empty).Split('\n');
            ForeignColumn = parts[0].Trim();
            for (int i = 1; i < parts.Length; i++)
                if (parts[i].Trim().Length > 0) _conditions.Add(parts[i].Trim());
            RuleName = "ForeignKeyExists:" + foreignTable + "." + ForeignColumn;
            Description = string.Format("{0} is referred to by {1}.{2}", primaryType == null ? string.Empty : primaryType.Name, foreignTable, ForeignColumn);
            Severity = Csla.Validation.RuleSeverity.Error;
        }

        public Type PrimaryType { get; private set; }
        public string ForeignTable { get; private set; }
        public string ForeignColumn { get; private set; }
        public IList<string> Conditions { get { return _conditions.AsReadOnly(); } }
        public IntegrityRule Rule { get; private set; }
        public string RuleName { get; set; }
        public string Description { get; set; }
        public Csla.Validation.RuleSeverity Severity { get; set; }

        public string ForeignKeyTable { get { return ForeignTable; } }
        public string ForeignColumnName { get { return ForeignColumn; } }

        /// <summary>The entity type mapped to ForeignTable, when it is loaded.</summary>
        public Type ForeignType
        {
            get
            {
                WelsaZa.EntityMap m = Cfg.GetObjectSpace(GetDatabaseKey()).Mappings.FindByTable(ForeignTable);
                string name = m != null ? m.TypeName : null;
                foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type t = name != null ? a.GetType(name, false) : null;
                    if (t != null) return t;
                }
                if (PrimaryType != null && PrimaryType.Namespace != null)
                    return PrimaryType.Assembly.GetType(PrimaryType.Namespace + "." + ForeignTable, false, true);
                return null;
            }
        }

        public string PrimaryKeyTable
        {
            get
            {
                WelsaZa.EntityMap m = PrimaryType == null ? null : Cfg.GetObjectSpace(GetDatabaseKey()).Mappings.Find(PrimaryType);
                return m != null ? m.Table : (PrimaryType == null ? null : PrimaryType.Name);
            }
        }

        /// <summary>The primary table's key column.</summary>
        public string DisplayPrimaryColumn
        {
            get
            {
                WelsaZa.EntityMap m = PrimaryType == null ? null : Cfg.GetObjectSpace(GetDatabaseKey()).Mappings.Find(PrimaryType);
                return m == null ? null : m.KeyColumn;
            }
        }

        public IList<string> MergeExclusionColumns { get { return _mergeExclusionColumns; } }

        /// <summary>Columns (comma or semicolon separated) left out when records are merged.</summary>
        public void SetMergeExclusionColumns(string columns)
        {
            _mergeExclusionColumns = string.IsNullOrEmpty(columns)
                ? new string[0]
                : columns.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < _mergeExclusionColumns.Length; i++) _mergeExclusionColumns[i] = _mergeExclusionColumns[i].Trim();
        }

        internal string GetDatabaseKey()
        {
            return PrimaryType == null ? Cfg.DefaultDatabaseKey : Cfg.GetDatabaseKey(PrimaryType);
        }

        /// <summary>WHERE text for the referring rows: column = {0} and the conditions.</summary>
        public string GetWhere()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(WelsaZa.ObjectSpace.SqlName(ForeignColumn)).Append(" = {0}");
            foreach (string c in _conditions)
                sb.Append(" AND (").Append(c).Append(")");
            return sb.ToString();
        }
    }

    /// <summary>All the rules declared so far, across entity types.</summary>
    public static class ReferentialIntegrityRules
    {
        private static readonly List<ReferentialIntegrityRule> _all = new List<ReferentialIntegrityRule>();

        internal static void Register(ReferentialIntegrityRule rule)
        {
            lock (_all) _all.Add(rule);
        }

        /// <summary>
        /// Declares a rule for a mapped type known only at run time (same as
        /// WORMapperBusinessBase&lt;T&gt;.IMPLEMENT_RELATEDTABLEEX for T = primaryType).
        /// </summary>
        public static ReferentialIntegrityRule Implement(Type primaryType, string foreignTable, string foreignColumn, IntegrityRule rule)
        {
            Type baseType = typeof(WORMapperBusinessBase<>).MakeGenericType(primaryType);
            System.Reflection.MethodInfo m = baseType.GetMethod("IMPLEMENT_RELATEDTABLEEX",
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null,
                new[] { typeof(string), typeof(string), typeof(IntegrityRule) }, null);
            try { return (ReferentialIntegrityRule)m.Invoke(null, new object[] { foreignTable, foreignColumn, rule }); }
            catch (System.Reflection.TargetInvocationException e) { throw e.InnerException ?? e; }
        }

        /// <summary>Rules whose referring (foreign) table is table.</summary>
        public static List<ReferentialIntegrityRule> GetForeignKeyRules(string table)
        {
            lock (_all) return _all.FindAll(r => string.Equals(r.ForeignTable, table, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Rules whose primary (referred-to) table is table; with includeChildren also the rules
        /// that point at the tables referring to it (one level further).
        /// </summary>
        public static List<ReferentialIntegrityRule> GetRules(string table, bool includeChildren)
        {
            List<ReferentialIntegrityRule> all;
            lock (_all) all = new List<ReferentialIntegrityRule>(_all);
            List<ReferentialIntegrityRule> result = all.FindAll(r => string.Equals(r.PrimaryKeyTable, table, StringComparison.OrdinalIgnoreCase));
            if (includeChildren)
            {
                foreach (ReferentialIntegrityRule r in result.ToArray())
                {
                    foreach (ReferentialIntegrityRule child in all)
                    {
                        if (!result.Contains(child) && string.Equals(child.PrimaryKeyTable, r.ForeignTable, StringComparison.OrdinalIgnoreCase))
                            result.Add(child);
                    }
                }
            }
            return result;
        }

        /// <summary>Raised for a child query of a rule, so a handler can add a filter to it.</summary>
        public static event EventHandler<FilterEventArgs> ChildQueryFilter;

        /// <summary>The filter the ChildQueryFilter handlers add to a child query of rule (null when none).</summary>
        public static SQLFilterBuilder GetChildQueryFilter(object sender, ReferentialIntegrityRule rule)
        {
            EventHandler<FilterEventArgs> handler = ChildQueryFilter;
            if (handler == null) return null;
            FilterEventArgs args = new FilterEventArgs(rule);
            handler(sender, args);
            return args.AdditionalFilter;
        }

        /// <summary>Rules declared by primaryType.</summary>
        public static List<ReferentialIntegrityRule> GetPrimaryKeyRules(Type primaryType)
        {
            lock (_all) return _all.FindAll(r => r.PrimaryType == primaryType);
        }
    }

    /// <summary>The key of a mapped object: column, value and property.</summary>
    public interface IPrimaryKey
    {
        string GetPrimaryKey();
        object GetPrimaryKeyValue();
        string GetPrimaryKeyProperty();
    }

    /// <summary>A parent that checks a child's foreign key itself.</summary>
    public interface IValidateChildForeignKey
    {
        bool OnCheckForeignKey(IPrimaryKey child, ReferentialIntegrityRule rule, object key);
    }

    /// <summary>A child query of a referential rule, to which a handler may add a filter.</summary>
    public class FilterEventArgs : EventArgs
    {
        public FilterEventArgs(ReferentialIntegrityRule rule)
        {
            Rule = rule;
        }

        public ReferentialIntegrityRule Rule { get; private set; }

        public SQLFilterBuilder AdditionalFilter { get; set; }
    }
}
