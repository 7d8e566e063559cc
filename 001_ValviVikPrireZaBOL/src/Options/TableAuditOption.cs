/*
 * Represents one node of the table-audit settings tree: a table node (no field name, ParentId 0)
 * or a field node beneath it, each carrying an audit type. Create builds a table node from a
 * stored TableAudit record. CreateChildNode builds a field node that copies the table's name and
 * audit type, and LoadChildNode can then overwrite that type from a stored per-field record.
 * Setting AuditType on a table node pushes the value down to its field nodes in the owning
 * TableAuditOptionList. Update writes a table node to TableAudit and a field node to
 * TableAuditField.
 */
using System;
using ValviVik.PrireZa.Data.Util;
using Csla;
using Csla.Data;
using System.Collections.Generic;
using System.Linq;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using System.ComponentModel;

namespace ValviVik.PrireZa.BOL.Options
{
  /// <summary>
  /// An object that keeps the TableAudit mode for a table or a field
  /// </summary>
  [Serializable()]
  public class TableAuditOption : TransactionableObject<TableAuditOption>
  {
    /// <summary>
    /// NodeId and ParentId link field nodes to their table node inside the list; Create never loads
    /// ParentId, so table nodes keep 0.
    /// </summary>
    private static readonly PropertyInfo<int> NodeIdProperty = RegisterProperty<int>(c => c.NodeId);
    private static readonly PropertyInfo<int> ParentIdProperty = RegisterProperty<int>(c => c.ParentId);
    private static readonly PropertyInfo<string> TableNameProperty = RegisterProperty<string>(c => c.TableName);
    private static readonly PropertyInfo<string> FieldNameProperty = RegisterProperty<string>(c => c.FieldName);
    private static readonly PropertyInfo<DataAuditType> AuditTypeProperty = RegisterProperty<DataAuditType>(c => c.AuditType);
    private static readonly PropertyInfo<int?> TableAuditFieldNoProperty = RegisterProperty<int?>(c => c.TableAuditFieldNo);

    #region Fields and properties

    internal static TableAuditOption Create(TableAudit data, int nNode)
    {
      var obj = CreateChild();

      obj.LoadProperty(NodeIdProperty, nNode);
      obj.LoadProperty(TableNameProperty, data.TableName);
      obj.LoadProperty(AuditTypeProperty, (DataAuditType)data.TableAuditType.Value);

      // MarkOld keeps a node built from stored data from counting as new, so it is only written
      // once edited.
      obj.MarkOld();
      return obj;
    }

    internal static TableAuditOption CreateChildNode(TableAuditOption parentNode, string fieldName, int nChildNode)
    {
      var obj = CreateChild();

      obj.LoadProperty(NodeIdProperty, nChildNode);
      obj.LoadProperty(ParentIdProperty, parentNode.NodeId);
      obj.LoadProperty(TableNameProperty, parentNode.TableName);
      obj.LoadProperty(FieldNameProperty, fieldName);
      // The field node starts with its table's audit type, so a field with no stored record
      // inherits the table setting.
      obj.LoadProperty(AuditTypeProperty, parentNode.AuditType);

      obj.MarkOld();
      return obj;
    }

    internal void LoadChildNode(TableAuditField data)
    {
      // A missing field audit type becomes the enum's zero value through GetValueOrDefault.
      LoadProperty(AuditTypeProperty, (DataAuditType)data.FieldAuditType.GetValueOrDefault());
      // The record number lets Update reload or delete this field's stored record later.
      LoadProperty(TableAuditFieldNoProperty, data.TableAuditFieldNo);
    }

    /// <summary>Unique key for this object</summary>
    public int NodeId
    {
      get { return GetProperty(NodeIdProperty); }
      internal set { SetProperty(NodeIdProperty, value); }
    }

    public int ParentId
    {
      get { return GetProperty(ParentIdProperty); }
      internal set { SetProperty(ParentIdProperty, value); }
    }

    public string TableName
    {
      get { return GetProperty(TableNameProperty); }
      set { SetProperty(TableNameProperty, value); }
    }

    public string FieldName
    {
      get { return GetProperty(FieldNameProperty); }
      set { SetProperty(FieldNameProperty, value); }
    }

    public bool IsNone
    {
      get
      {
        return AuditType == DataAuditType.None;
      }
      set
      {
        // Only assigning true acts, so the three flags behave like radio buttons.
        // PropertyHasChanged raises the notice for this flag, since SetProperty in AuditType only
        // reports AuditType.
        if (value)
        {
          AuditType = DataAuditType.None;
          PropertyHasChanged("IsNone");
        }
      }
    }

    public bool IsTableLevel
    {
      get
      {
        return AuditType == DataAuditType.Table;
      }
      set
      {
        if (value)
        {
          AuditType = DataAuditType.Table;
          PropertyHasChanged("IsTableLevel");
        }
      }
    }

    public bool IsFieldLevel
    {
      get
      {
        return AuditType == DataAuditType.Field;
      }
      set
      {
        if (value)
        {
          AuditType = DataAuditType.Field;
          PropertyHasChanged("IsFieldLevel");
        }
      }
    }


    /// <summary>Type of auditing enabled</summary>
    public DataAuditType AuditType
    {
      get { return GetProperty(AuditTypeProperty); }
      set
      {
        // Skipping equal values avoids needless change notices and the walk over child nodes.
        if (value != AuditType)
        {
          SetProperty(AuditTypeProperty, value);

          // Update children based on the newly set value
          if (ParentId == 0)
          {
            var list = (TableAuditOptionList)Parent;

            // List events are suspended while children change and restored to their earlier value
            // in finally, even if a child setter throws.
            bool rle = list.RaiseListChangedEvents;
            try
            {
              list.RaiseListChangedEvents = false;
              foreach (TableAuditOption n in list)
              {
                if (n.ParentId == NodeId)
                {
                  n.AuditType = value;
                }
              }
            }
            finally
            {
              list.RaiseListChangedEvents = rle;
            }
          }
        }
      }
    }

    /// <summary>Index of the related AuditField record for this option</summary>
    [Browsable(false)]
    public int? TableAuditFieldNo
    {
      get { return GetProperty(TableAuditFieldNoProperty); }
      set { SetProperty(TableAuditFieldNoProperty, value); }
    }

    #endregion

    #region Methods

    /// <summary>Update self to the underlying database</summary>
    public override void Update(TransactionContext transaction)
    {
      // A non-empty field name marks a field node; the else branch handles the table node.
      if (!string.IsNullOrEmpty(FieldName))
      {
        // Find the matching parent object and verify if we match its settings, if so just discard, there will not be any
        // need to write it in the table
        DataAuditType? parentType = null;
        if (ParentId != 0)
        {
          var parent = ((TableAuditOptionList)Parent).FirstOrDefault(x => x.NodeId == ParentId);
          if (parent != null)
          {
            parentType = parent.AuditType; 
          }
        }

        // A field matching its parent needs no stored record, so any existing one is deleted. If
        // no parent is found, parentType stays null, the test fails and a record is written.
        if (AuditType == parentType)
        {
          if (TableAuditFieldNo != null)
          {
            TableAuditField.Delete(transaction, TableAuditFieldNo);
            LoadProperty(TableAuditFieldNoProperty, null);
          }
        }
        else
        {
          TableAuditField obj = null;
          if (TableAuditFieldNo != null)
          {
            // Get may find nothing, in which case a new record is created below.
            obj = TableAuditField.Get(TableAuditFieldNo);
          }

          if (obj == null)
          {
            obj = TableAuditField.Create();
            obj.TableName = TableName;
            obj.FieldName = FieldName;
          }
          obj.FieldAuditType = (byte)AuditType;
          obj.Update(transaction);

          // The number is stored only after a record was first created, so later saves reuse it.
          if (TableAuditFieldNo == null)
          {
            this.LoadProperty(TableAuditFieldNoProperty, obj.TableAuditFieldNo);
          }
        }
      }
      else
      {
        // This one is the general table audit type

        // Retrieve the instance if presented
        TableAudit ta = TableAudit.Get(TableName);
        // A table without a stored TableAudit record gets a new one here.
        if (ta == null)
        {
          ta = TableAudit.Create();
          ta.TableName = TableName;
        }

        ta.TableAuditType = (byte)AuditType;
        ta.Update(transaction);
      }

      MarkOld();
    }
    #endregion
  }
}
