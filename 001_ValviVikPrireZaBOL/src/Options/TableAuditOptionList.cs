using System;
using WelsaZa;
using Csla;
using Csla.Security;
using Csla.Validation;
using Csla.Data;
using ValviVik.PrireZa.Data.Util;
using Csla.Serialization;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Linq;
using System.Linq.Expressions;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;
using Csla.WORMapper.Util;
using Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.Options
{
  /// <summary>
  /// Keeps the list of options for the Table Audit. Each item in the list is a container for
  /// TableAudit object. It is somewhat of a hack, TableAudit should never be saved with the fieldname
  /// and every time it needs to be written out it should be scrubbed.
  /// </summary>
  [Serializable]
  public class TableAuditOptionList : TransactionalObjectBusinessList<TableAuditOptionList, TableAuditOption>
  {
    #region Methods

    /// <summary>Retrieve the list of transactions</summary>
    protected override void DataPortal_Fetch(object criteria)
    {
      string category;
      if (criteria == null)
      {
        category = SchemaCategory.MainDatabase.ToString();
      }
      else
      {
        category = criteria.ToString();
      }

      try
      {
        RaiseListChangedEvents = false;
        LoadOptionNodes(category);
      }
      finally
      {
        RaiseListChangedEvents = true;
      }
    }

    private void LoadOptionNodes(string databaseKey)
    {
      int nIndex = 0;
      foreach (TableAudit info in TableAudit.GetAll("TABLENAME"))
      {
        // Should match the current option set category
        Type entityType = DataHelper.Global.GetEntityType(info.TableName);
        // Tables belonging to another database key are skipped, so each category lists only its
        // own tables.
        if (!string.Equals(databaseKey, Cfg.GetDatabaseKey(entityType)))
        {
          continue;
        }

        // Create a new node for the table
        TableAuditOption itm = TableAuditOption.Create(info, ++nIndex);
        this.Add(itm);

        // get the table schema so if we can retrieve a list of all -interesting- fields this table contains
        DataColumnInfo[] cols = DatabaseHelper.GetColumnInfoCollection(entityType).Columns.ToArray();

        // We do the sorting after work. This sort is ordinal and case-insensitive, like the merge.
        // However in this instance we do not display the fields the user but we still sort
        // table and field names to make record merging easier.
        Array.Sort(cols, (x, y) => string.Compare(x.ColumnName, y.ColumnName, StringComparison.OrdinalIgnoreCase));

        foreach (DataColumnInfo col in cols)
        {
          string fieldName = col.ColumnName.ToUpperInvariant();

          // Make sure the field is not an auditing field and don't write it out to the database
          if (fieldName.EndsWith("_ADDUID") || fieldName.EndsWith("_UPDATEUID") ||
              fieldName.EndsWith("_ADDDATE") || fieldName.EndsWith("_UPDATEDATE"))
          {
            continue;
          }

          // Add all the columns
          TableAuditOption itmCol = TableAuditOption.CreateChildNode(itm, fieldName, ++nIndex);
          this.Add(itmCol);
        }
      }

      // Merge in and create missing field nodes
      var colList = TableAuditField.GetAll("TABLENAME, FIELDNAME");

      SimpleMergeEngine<TableAuditOption, TableAuditField>.DoMerge(this, colList,
        (o, d) =>
        {
          // Ordinal, case-insensitive compare because field names were upper-cased while stored
          // names may differ in case.
          int nRel = string.Compare(o.TableName, d.TableName, StringComparison.OrdinalIgnoreCase);
          if (nRel == 0)
          {
            // If table names match we need to look at the field name
            nRel = string.Compare(o.FieldName, d.FieldName, StringComparison.OrdinalIgnoreCase);
          }

          return nRel;
        },
        (o, d) =>
        {
          // A matching stored record supplies the field's own mode and record key.
          o.LoadChildNode(d);
        });
    }

    #endregion
  }
}
