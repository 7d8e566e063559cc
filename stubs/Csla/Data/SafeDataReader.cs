// Stand-in for CSLA .NET 3.x: Csla.Data.SafeDataReader (a data reader that returns empty values
// for database nulls).
using System;
using System.Data;

namespace Csla.Data
{
    /// <summary>Wraps a data reader: a null column reads as the type's empty value.</summary>
    public class SafeDataReader : IDataReader
    {
        private readonly IDataReader _dataReader;

        public SafeDataReader(IDataReader dataReader)
        {
            _dataReader = dataReader;
        }

        protected IDataReader DataReader { get { return _dataReader; } }

        public string GetString(string name) { return GetString(_dataReader.GetOrdinal(name)); }
        public virtual string GetString(int i) { return _dataReader.IsDBNull(i) ? string.Empty : _dataReader.GetString(i); }
        public object GetValue(string name) { return GetValue(_dataReader.GetOrdinal(name)); }
        public virtual object GetValue(int i) { return _dataReader.IsDBNull(i) ? null : _dataReader.GetValue(i); }
        public int GetInt32(string name) { return GetInt32(_dataReader.GetOrdinal(name)); }
        public virtual int GetInt32(int i) { return _dataReader.IsDBNull(i) ? 0 : _dataReader.GetInt32(i); }
        public double GetDouble(string name) { return GetDouble(_dataReader.GetOrdinal(name)); }
        public virtual double GetDouble(int i) { return _dataReader.IsDBNull(i) ? 0 : _dataReader.GetDouble(i); }
        public Guid GetGuid(string name) { return GetGuid(_dataReader.GetOrdinal(name)); }
        public virtual Guid GetGuid(int i) { return _dataReader.IsDBNull(i) ? Guid.Empty : _dataReader.GetGuid(i); }
        public bool GetBoolean(string name) { return GetBoolean(_dataReader.GetOrdinal(name)); }
        public virtual bool GetBoolean(int i) { return !_dataReader.IsDBNull(i) && _dataReader.GetBoolean(i); }
        public byte GetByte(string name) { return GetByte(_dataReader.GetOrdinal(name)); }
        public virtual byte GetByte(int i) { return _dataReader.IsDBNull(i) ? (byte)0 : _dataReader.GetByte(i); }
        public char GetChar(string name) { return GetChar(_dataReader.GetOrdinal(name)); }
        public virtual char GetChar(int i) { return _dataReader.IsDBNull(i) ? char.MinValue : _dataReader.GetChar(i); }
        public DateTime GetDateTime(string name) { return GetDateTime(_dataReader.GetOrdinal(name)); }
        /// <summary>
        /// This stub has no GetSmartDate. CSLA's SafeDataReader also offers it, reading a column as
        /// a SmartDate so that a null column becomes an empty date.
        /// </summary>
        public virtual DateTime GetDateTime(int i) { return _dataReader.IsDBNull(i) ? DateTime.MinValue : _dataReader.GetDateTime(i); }
        public decimal GetDecimal(string name) { return GetDecimal(_dataReader.GetOrdinal(name)); }
        public virtual decimal GetDecimal(int i) { return _dataReader.IsDBNull(i) ? 0 : _dataReader.GetDecimal(i); }
        public short GetInt16(string name) { return GetInt16(_dataReader.GetOrdinal(name)); }
        public virtual short GetInt16(int i) { return _dataReader.IsDBNull(i) ? (short)0 : _dataReader.GetInt16(i); }
        public long GetInt64(string name) { return GetInt64(_dataReader.GetOrdinal(name)); }
        public virtual long GetInt64(int i) { return _dataReader.IsDBNull(i) ? 0 : _dataReader.GetInt64(i); }
        public float GetFloat(string name) { return GetFloat(_dataReader.GetOrdinal(name)); }
        public virtual float GetFloat(int i) { return _dataReader.IsDBNull(i) ? 0 : _dataReader.GetFloat(i); }
        public bool IsDBNull(string name) { return _dataReader.IsDBNull(_dataReader.GetOrdinal(name)); }
        public virtual bool IsDBNull(int i) { return _dataReader.IsDBNull(i); }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            return _dataReader.IsDBNull(i) ? 0 : _dataReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return _dataReader.IsDBNull(i) ? 0 : _dataReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }

        public object this[int i] { get { return GetValue(i); } }
        public object this[string name] { get { return GetValue(name); } }
        public int FieldCount { get { return _dataReader.FieldCount; } }
        public int Depth { get { return _dataReader.Depth; } }
        public bool IsClosed { get { return _dataReader.IsClosed; } }
        public int RecordsAffected { get { return _dataReader.RecordsAffected; } }
        public IDataReader GetData(int i) { return _dataReader.GetData(i); }
        public string GetDataTypeName(int i) { return _dataReader.GetDataTypeName(i); }
        public Type GetFieldType(int i) { return _dataReader.GetFieldType(i); }
        public string GetName(int i) { return _dataReader.GetName(i); }
        public int GetOrdinal(string name) { return _dataReader.GetOrdinal(name); }
        public int GetValues(object[] values) { return _dataReader.GetValues(values); }
        public DataTable GetSchemaTable() { return _dataReader.GetSchemaTable(); }
        public bool NextResult() { return _dataReader.NextResult(); }
        public bool Read() { return _dataReader.Read(); }
        public void Close() { _dataReader.Close(); }
        public void Dispose() { _dataReader.Dispose(); }
    }
}
