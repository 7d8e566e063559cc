/*
 * Holds the raw table-audit configuration as two record lists, one of table settings ordered by
 * table name and one of per-field settings ordered by table and field name. DataPortal_Fetch fills
 * both lists before handing control to the base fetch, and Update saves both lists within the
 * caller's transaction context.
 */
using System;
using ValviVik.PrireZa.Data.Util;
using Csla;
using Csla.Data;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.BOL.Options
{
  /// <summary>
  /// An object that keeps the TableAudit mode for a table or a field
  /// </summary>
  [Serializable()]
  public class TableAuditOptions : TransactionableObject<TableAuditOptions>
  {
    private static readonly PropertyInfo<WORMapperBusinessListBase<TableAudit>> TableAuditListProperty = RegisterProperty<WORMapperBusinessListBase<TableAudit>>(c => c.TableAuditList);
    private static readonly PropertyInfo<WORMapperBusinessListBase<TableAuditField>> TableAuditFieldListProperty = RegisterProperty<WORMapperBusinessListBase<TableAuditField>>(c => c.TableAuditFieldList);

    #region Fields and properties

    public WORMapperBusinessListBase<TableAudit> TableAuditList
    {
      get { return GetProperty(TableAuditListProperty); }
      set { SetProperty(TableAuditListProperty, value); }
    }

    public WORMapperBusinessListBase<TableAuditField> TableAuditFieldList
    {
      get { return GetProperty(TableAuditFieldListProperty); }
      set { SetProperty(TableAuditFieldListProperty, value); }
    }

    #endregion

    /// <summary>Retrieve the list of transactions</summary>
    protected override void DataPortal_Fetch(object criteria)
    {
      TableAuditList = TableAudit.GetAll("TABLENAME");
      TableAuditFieldList = TableAuditField.GetAll("TABLENAME, FIELDNAME");
      // Both lists are already loaded when the base fetch runs.
      base.DataPortal_Fetch(criteria);
    }

    /// <summary>Update self to the underlying database</summary>
    public override void Update(TransactionContext transaction)
    {
      // Table records are written before field records, all within the same transaction context.
      TableAuditList.Update(transaction);
      TableAuditFieldList.Update(transaction);
    }
  }
}
