using System;
using System.Collections.Generic;
using System.ComponentModel;

using Csla;
using Csla.WORMapper;

using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The custom fields of the record (the UDF columns of STATION that DATADICTIONARY describes),
    /// read with the row on first use and written after the row is saved.
    /// </summary>
    public partial class STATION : IWxCustomFields
    {
        private const string CustomFieldsTable = "STATION";
        private const string CustomFieldsKeyColumn = "CRIBBIN";

        [NotUndoable]
        private string[] _customFields;
        [NotUndoable]
        private bool _customFieldsDirty;
        [NonSerialized]
        [NotUndoable]
        private CustomFieldList _fieldList;

        public static string[] GetCustomFieldNames()
        {
            return CustomFieldStore.GetCustomFieldNames(CustomFieldsTable);
        }

        public static Dictionary<string, int> GetCustomFieldMap()
        {
            return CustomFieldStore.GetCustomFieldMap(CustomFieldsTable);
        }

        [Browsable(false)]
        public static int CustomFieldNameCount
        {
            get { return CustomFieldStore.GetCustomFieldNameCount(CustomFieldsTable); }
        }

        [Browsable(false)]
        public int CustomFieldCount
        {
            get { return CustomFieldNameCount; }
        }

        /// <summary>The values of the custom fields, in the order of GetCustomFieldNames.</summary>
        [Browsable(false)]
        public string[] CustomFields
        {
            get
            {
                if (_customFields == null)
                {
                    _customFields = IsNew
                        ? new string[CustomFieldNameCount]
                        : CustomFieldStore.Load(CustomFieldsTable, CustomFieldsKeyColumn, GetPrimaryKeyValue());
                }
                return _customFields;
            }
        }

        /// <summary>The value of the named custom field (any case); null for a name the table lacks.</summary>
        public string GetCustomField(string name)
        {
            int i;
            return name != null && GetCustomFieldMap().TryGetValue(name, out i) && i < CustomFields.Length ? CustomFields[i] : null;
        }

        public void SetCustomField(string name, string fieldValue)
        {
            int i;
            if (name == null || !GetCustomFieldMap().TryGetValue(name, out i))
                throw new ArgumentException(string.Format("{0} has no custom field '{1}'.", CustomFieldsTable, name));
            SetCustomField(i, fieldValue);
        }

        public void SetCustomField(int nIndex, string fieldValue)
        {
            string[] values = CustomFields;
            if (values[nIndex] != fieldValue)
            {
                values[nIndex] = fieldValue;
                _customFieldsDirty = true;
                PropertyHasChanged(GetCustomFieldNames()[nIndex]);
            }
        }

        /// <summary>The named custom field (as GetCustomField / SetCustomField); named CustomField
        /// because STATION has a property Item.</summary>
        [Browsable(false)]
        [System.Runtime.CompilerServices.IndexerName("CustomField")]
        public string this[string memberName]
        {
            get { return GetCustomField(memberName); }
            set { SetCustomField(memberName, value); }
        }

        [Browsable(false)]
        public CustomFieldList FieldList
        {
            get
            {
                if (_fieldList == null)
                {
                    _fieldList = new CustomFieldList();
                    foreach (string name in GetCustomFieldNames())
                        _fieldList.Add(new CustomField(name, this));
                }
                return _fieldList;
            }
        }

        /// <summary>Writes the changed custom fields after the row (called by OnSaved).</summary>
        private void SaveCustomFields(TransactionContext transaction)
        {
            if (_customFieldsDirty && _customFields != null)
            {
                CustomFieldStore.Save(transaction, CustomFieldsTable, CustomFieldsKeyColumn, GetPrimaryKeyValue(), _customFields);
                _customFieldsDirty = false;
            }
        }
    }
}
