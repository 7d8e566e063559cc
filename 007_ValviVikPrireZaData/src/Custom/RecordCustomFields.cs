using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// The custom fields of one record (the UDF columns of its table that DATADICTIONARY
    /// describes, the row found by the key column): read with the row on first use (empty for a
    /// new record), changed by index, and written after the row is saved. Each entity with custom
    /// fields holds one and hands its IWxCustomFields members to it.
    /// </summary>
    [Serializable]
    public class RecordCustomFields
    {
        private readonly string _table;
        private readonly string _keyColumn;
        private string[] _values;
        private bool _dirty;
        [NonSerialized]
        private CustomFieldList _fieldList;

        public RecordCustomFields(string table, string keyColumn)
        {
            _table = table;
            _keyColumn = keyColumn;
        }

        /// <summary>The values of the record's custom fields, in the order of the table's names.</summary>
        public string[] GetValues<T>(T record)
            where T : PersistBase<T>
        {
            if (_values == null)
            {
                _values = record.IsNew
                    ? new string[CustomFieldStore.GetCustomFieldNameCount(_table)]
                    : CustomFieldStore.Load(_table, _keyColumn, record.GetPrimaryKeyValue());
            }
            return _values;
        }

        /// <summary>The value of the named custom field (any case); null for a name the table lacks.</summary>
        public string GetValue<T>(T record, string name)
            where T : PersistBase<T>
        {
            int i = CustomFieldStore.GetCustomFieldIndex(_table, name);
            return i >= 0 && i < GetValues(record).Length ? GetValues(record)[i] : null;
        }

        /// <summary>The index of the named custom field (any case); ArgumentException for a name the table lacks.</summary>
        public int IndexOf(string name)
        {
            int i = CustomFieldStore.GetCustomFieldIndex(_table, name);
            if (i < 0)
                throw new ArgumentException(string.Format("{0} has no custom field '{1}'.", _table, name));
            return i;
        }

        /// <summary>Sets the value at the index; a change is kept for Save and reported to propertyHasChanged by the field's name.</summary>
        public void SetValue<T>(T record, int index, string value, Action<string> propertyHasChanged)
            where T : PersistBase<T>
        {
            string[] values = GetValues(record);
            if (values[index] != value)
            {
                values[index] = value;
                _dirty = true;
                propertyHasChanged(CustomFieldStore.GetCustomFieldNames(_table)[index]);
            }
        }

        /// <summary>The record's custom fields, each reading and writing its value through the record.</summary>
        public CustomFieldList GetFieldList(IWxCustomFields record)
        {
            if (_fieldList == null)
            {
                _fieldList = new CustomFieldList();
                foreach (string name in CustomFieldStore.GetCustomFieldNames(_table))
                    _fieldList.Add(new CustomField(name, record));
            }
            return _fieldList;
        }

        /// <summary>Writes the changed custom fields into the record's row (after the row is saved).</summary>
        public void Save<T>(T record, TransactionContext transaction)
            where T : PersistBase<T>
        {
            if (_dirty && _values != null)
            {
                CustomFieldStore.Save(transaction, _table, _keyColumn, record.GetPrimaryKeyValue(), _values);
                _dirty = false;
            }
        }
    }
}
