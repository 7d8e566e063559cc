using System;
using System.Collections.Generic;
using System.Data;

namespace Csla.WORMapper.Util
{
    /// <summary>An object that can list the rows of other tables that refer to it.</summary>
    public interface IForeignKeyRules
    {
        ForeignKeyReferenceList GetReferenceList();
    }

    /// <summary>An object the mapper saves itself (marker).</summary>
    public interface IPersist
    {
    }

    /// <summary>
    /// One row of another table that refers to a key: the table, its referring column, its own
    /// key column and value, and whether the rule forbids deleting the referred-to row
    /// (IsRequired: SqlRestrict or Abort).
    /// </summary>
    [Serializable]
    public class ForeignKeyReference
    {
        public string Table { get; internal set; }
        public string RelatedColumn { get; internal set; }
        public string KeyName { get; internal set; }
        public object KeyValue { get; internal set; }
        public bool IsRequired { get; internal set; }
        public ReferentialIntegrityRule Rule { get; internal set; }
    }

    /// <summary>The rows of other tables that refer to a key, rule by rule.</summary>
    [Serializable]
    public class ForeignKeyReferenceList : List<ForeignKeyReference>
    {
        /// <summary>The rows of the referring type's table that refer to key (through the rules on that table).</summary>
        [Serializable]
        public class Criteria
        {
            public Criteria(Type referringType, object key)
            {
                ReferringType = referringType;
                Key = key;
            }

            public Type ReferringType { get; private set; }
            public object Key { get; private set; }
        }

        public ForeignKeyReferenceList()
        {
        }

        private void DataPortal_Fetch(Criteria criteria)
        {
            string table = Table.NameOf(criteria.ReferringType);
            AddReferences(ReferentialIntegrityRules.GetForeignKeyRules(table), criteria.Key);
        }

        /// <summary>The references to key through the rules (skipping rules whose table does not exist).</summary>
        public static ForeignKeyReferenceList Load(IEnumerable<ReferentialIntegrityRule> rules, object key)
        {
            ForeignKeyReferenceList list = new ForeignKeyReferenceList();
            list.AddReferences(rules, key);
            return list;
        }

        private void AddReferences(IEnumerable<ReferentialIntegrityRule> rules, object key)
        {
            if (key == null)
                return;
            foreach (ReferentialIntegrityRule rule in rules)
            {
                TransactionContext ctx = TransactionContext.GetTransactionContext(rule.GetDatabaseKey());
                if (!DataHelper.IsExistentTable(ctx, rule.ForeignTable))
                    continue;
                string keyColumn = null;
                Type foreignType = rule.ForeignType;
                if (foreignType != null)
                {
                    try { keyColumn = Cfg.GetEntityMap(foreignType, null).KeyColumn; }
                    catch (Exception) { keyColumn = null; }
                }
                string select = string.IsNullOrEmpty(keyColumn) ? "NULL" : WelsaZa.ObjectSpace.SqlName(keyColumn);
                DataTable rows = ctx.ExecuteDataTable("SELECT " + select + " FROM " + WelsaZa.ObjectSpace.SqlName(rule.ForeignTable) + " WHERE " + rule.GetWhere(), key);
                foreach (DataRow row in rows.Rows)
                {
                    Add(new ForeignKeyReference
                    {
                        Table = rule.ForeignTable,
                        RelatedColumn = rule.ForeignColumn,
                        KeyName = keyColumn,
                        KeyValue = row[0] == DBNull.Value ? null : row[0],
                        IsRequired = (rule.Rule & (IntegrityRule.SqlRestrict | IntegrityRule.Abort)) != 0,
                        Rule = rule
                    });
                }
            }
        }
    }
}
