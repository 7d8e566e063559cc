using System.Collections.Generic;
using System.ComponentModel;

using Csla;
using Csla.WORMapper;

using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The custom fields of the record (the UDF columns of KIT that DATADICTIONARY describes),
    /// read with the row on first use and written after the row is saved; RecordCustomFields does the work.
    /// </summary>
    public partial class KIT : IWxCustomFields
    {
        private const string CustomFieldsTable = "KIT";
        private const string CustomFieldsKeyColumn = "ID";

        [NotUndoable]
        private readonly RecordCustomFields _customFields = new RecordCustomFields(CustomFieldsTable, CustomFieldsKeyColumn);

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
            get { return _customFields.GetValues(this); }
        }

        /// <summary>The value of the named custom field (any case); null for a name the table lacks.</summary>
        public string GetCustomField(string name)
        {
            return _customFields.GetValue(this, name);
        }

        public void SetCustomField(string name, string fieldValue)
        {
            SetCustomField(_customFields.IndexOf(name), fieldValue);
        }

        public void SetCustomField(int nIndex, string fieldValue)
        {
            _customFields.SetValue(this, nIndex, fieldValue, PropertyHasChanged);
        }

        [Browsable(false)]
        string IWxCustomFields.this[string memberName]
        {
            get { return GetCustomField(memberName); }
            set { SetCustomField(memberName, value); }
        }

        [Browsable(false)]
        public CustomFieldList FieldList
        {
            get { return _customFields.GetFieldList(this); }
        }

        protected override void OnSaved(TransactionContext transaction)
        {
            base.OnSaved(transaction);
            _customFields.Save(this, transaction);
        }
    }
}
