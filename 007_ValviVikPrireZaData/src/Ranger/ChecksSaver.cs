using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace ValviVik.PrireZa.Data.Ranger
{
    /// <summary>
    /// The checked entries of one report check list (item types, PO statuses, ...): each check is
    /// a key and its caption. AddSelections turns them into a selection-formula condition on
    /// ColumnName and a label part.
    /// </summary>
    [Serializable]
    public class ChecksSaver
    {
        /// <summary>The checks as key/caption pairs, in the order they were added.</summary>
        [Serializable]
        public class CheckList : List<KeyValuePair<string, string>>
        {
            public void Add(string key, string value)
            {
                Add(new KeyValuePair<string, string>(key, value));
            }
        }

        private string _selectionName;
        private string _columnName;
        private string _labelName;
        private enumListKeyType _listKeyType;
        private enumKVUse _kvUse;
        private readonly CheckList _checks = new CheckList();

        public static ChecksSaver Create(string selectionName, string columnName, string labelName, enumListKeyType listKeyType, enumKVUse kvUse)
        {
            ChecksSaver cs = new ChecksSaver();
            cs._selectionName = selectionName;
            cs._columnName = columnName;
            cs._labelName = labelName;
            cs._listKeyType = listKeyType;
            cs._kvUse = kvUse;
            return cs;
        }

        public string SelectionName { get { return _selectionName; } }
        public string ColumnName { get { return _columnName; } }
        public string LabelName { get { return _labelName; } }
        public enumListKeyType ListKeyType { get { return _listKeyType; } }
        public enumKVUse KvUse { get { return _kvUse; } }
        public CheckList Checks { get { return _checks; } }

        /// <summary>The gauge-type filter of the report, kept with the item-type list.</summary>
        public int GaugeType { get; set; }

        /// <summary>Selects on another table.column than the list was made with.</summary>
        public void SetDbColumnName(string columnName)
        {
            _columnName = columnName;
        }

        private bool SelectByKey
        {
            get { return _kvUse == enumKVUse.KV || _kvUse == enumKVUse.KK || _kvUse == enumKVUse.Key; }
        }

        private bool LabelByKey
        {
            get { return _kvUse == enumKVUse.KK || _kvUse == enumKVUse.Key; }
        }

        /// <summary>
        /// Appends "{Table.Column} in [k1, k2]" to the selection (joined with AND) and
        /// "Label: c1, c2" to the label (joined with "; "). No checks add nothing.
        /// </summary>
        public void AddSelections(ref string selection, ref string label)
        {
            if (_checks.Count == 0 || string.IsNullOrEmpty(_columnName))
            {
                return;
            }
            StringBuilder sel = new StringBuilder();
            StringBuilder lbl = new StringBuilder();
            foreach (KeyValuePair<string, string> check in _checks)
            {
                string v = SelectByKey ? check.Key : check.Value;
                if (sel.Length > 0) sel.Append(", ");
                if (_listKeyType == enumListKeyType.ktShort || _listKeyType == enumListKeyType.ktByte)
                {
                    sel.Append(v);
                }
                else
                {
                    sel.Append('"').Append((v ?? string.Empty).Replace("\"", "\"\"")).Append('"');
                }
                if (lbl.Length > 0) lbl.Append(", ");
                lbl.Append(LabelByKey ? check.Key : check.Value);
            }
            string condition = "{" + _columnName + "} in [" + sel + "]";
            selection = string.IsNullOrEmpty(selection) ? condition : selection + " AND " + condition;
            string text = (_labelName ?? string.Empty) + ": " + lbl;
            label = string.IsNullOrEmpty(label) ? text : label + "; " + text;
        }

        /// <summary>
        /// Appends "Table.Column IN (k1, k2)" to an SQL selection (joined with AND), the checks
        /// written as SQL literals: numbers for the short/byte key types, quoted text otherwise.
        /// No checks add nothing.
        /// </summary>
        public void SqlAddSelections(ref string selection)
        {
            if (_checks.Count == 0 || string.IsNullOrEmpty(_columnName))
            {
                return;
            }
            StringBuilder sel = new StringBuilder();
            foreach (KeyValuePair<string, string> check in _checks)
            {
                string v = SelectByKey ? check.Key : check.Value;
                if (sel.Length > 0) sel.Append(", ");
                long n;
                if ((_listKeyType == enumListKeyType.ktShort || _listKeyType == enumListKeyType.ktByte) && long.TryParse(v, out n))
                {
                    sel.Append(n);
                }
                else
                {
                    sel.Append('\'').Append((v ?? string.Empty).Replace("'", "''")).Append('\'');
                }
            }
            string condition = _columnName + " IN (" + sel + ")";
            selection = string.IsNullOrEmpty(selection) ? condition : selection + " AND " + condition;
        }
    }

    /// <summary>
    /// The check lists of a report selection.
    /// </summary>
    [Serializable]
    public class ChecksSaverList : List<ChecksSaver>
    {
        /// <summary>
        /// Adds the lists written as CheckSavers/CheckSaver elements (SelectionName, ColumnName,
        /// LabelName, KvUse, ListKeyType, Checks/Check with Key and Value).
        /// </summary>
        public void LoadFromXML(ValviVik.PrireZa.Util.WxXmlDocument doc, XmlNode checkSaversNode)
        {
            foreach (XmlNode n in checkSaversNode.SelectNodes("CheckSaver"))
            {
                ChecksSaver cs = ChecksSaver.Create(doc.GetStringFromNode(n, "SelectionName"), doc.GetStringFromNode(n, "ColumnName"),
                    doc.GetStringFromNode(n, "LabelName"), (enumListKeyType)doc.GetIntFromNode(n, "ListKeyType"), (enumKVUse)doc.GetIntFromNode(n, "KvUse"));
                XmlNode checks = n.SelectSingleNode("Checks");
                if (checks != null)
                {
                    foreach (XmlNode c in checks.SelectNodes("Check"))
                    {
                        cs.Checks.Add(doc.GetStringFromNode(c, "Key"), doc.GetStringFromNode(c, "Value"));
                    }
                }
                Add(cs);
            }
        }

        /// <summary>The lists are kept in the report selection's own XML: saving them as a child writes nothing.</summary>
        private void Child_Update(object parameter)
        {
        }
    }
}
