using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// A record with custom (user-defined) fields: UDF columns of its table that DATADICTIONARY
    /// rows describe. Values are text, read and written by column name.
    /// </summary>
    public interface IWxCustomFields
    {
        string this[string memberName] { get; set; }
        int CustomFieldCount { get; }
        CustomFieldList FieldList { get; }
        void SetCustomField(int nIndex, string fieldValue);
    }

    /// <summary>
    /// One custom field of a record; its value is read from and written to the record.
    /// </summary>
    [Serializable]
    public class CustomField
    {
        private readonly string _key;
        private readonly IWxCustomFields _ifc;

        public CustomField(string key, IWxCustomFields ifc)
        {
            _key = key;
            _ifc = ifc;
        }

        public string Name
        {
            get { return _key; }
        }

        public string Value
        {
            get { return _ifc[_key]; }
            set { _ifc[_key] = value; }
        }
    }

    /// <summary>
    /// The custom fields of a record.
    /// </summary>
    [Serializable]
    public class CustomFieldList : BindingList<CustomField>
    {
        public CustomFieldList()
        {
        }

        /// <summary>The names and current values, as a list that stands on its own.</summary>
        public CustomFieldValueList GetValueList()
        {
            return new CustomFieldValueList(this);
        }

        /// <summary>Writes each value of the list into the field of the same name (any case); names this record lacks are skipped.</summary>
        public void CopyValuesFrom(CustomFieldValueList values)
        {
            if (values == null)
                return;
            foreach (KeyValuePair<string, string> v in values)
            {
                CustomField f = this.FirstOrDefault(x => string.Equals(x.Name, v.Key, StringComparison.OrdinalIgnoreCase));
                if (f != null)
                    f.Value = v.Value;
            }
        }
    }

    /// <summary>
    /// Custom field names and values copied from a record, to be written into another record of
    /// a table with the same custom fields.
    /// </summary>
    [Serializable]
    public class CustomFieldValueList : List<KeyValuePair<string, string>>
    {
        public CustomFieldValueList()
        {
        }

        public CustomFieldValueList(CustomFieldList fields)
        {
            if (fields != null)
            {
                foreach (CustomField f in fields)
                    Add(new KeyValuePair<string, string>(f.Name, f.Value));
            }
        }

        /// <summary>The value of the named field (any case), or null.</summary>
        public string this[string name]
        {
            get
            {
                foreach (KeyValuePair<string, string> v in this)
                    if (string.Equals(v.Key, name, StringComparison.OrdinalIgnoreCase))
                        return v.Value;
                return null;
            }
        }
    }

    /// <summary>
    /// Names the table whose custom fields an object that is not itself a record shows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class CustomFieldsTableAttribute : Attribute
    {
        public CustomFieldsTableAttribute(string table)
        {
            Table = table;
        }

        public string Table { get; private set; }
    }
}
