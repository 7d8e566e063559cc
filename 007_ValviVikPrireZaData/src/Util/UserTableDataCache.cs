using System;
using System.Collections.Generic;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// The user-table rows (User1..User6) that a record's user fields point at, by table index.
    /// An index not loaded answers null.
    /// </summary>
    [Serializable]
    public class UserTableDataCache
    {
        private readonly Dictionary<int, object> _rows = new Dictionary<int, object>();

        public object this[int tableIndex]
        {
            get
            {
                object row;
                return _rows.TryGetValue(tableIndex, out row) ? row : null;
            }
            set { _rows[tableIndex] = value; }
        }

        public void Clear()
        {
            _rows.Clear();
        }
    }
}
