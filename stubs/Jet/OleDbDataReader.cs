// Stand-in for System.Data.OleDb.OleDbDataReader (Windows OLE DB): the rows of an Access query
// (a Mono.Data.Sqlite reader) or of an Excel sheet (a DataTableReader). Access's LONG/INTEGER/COUNTER
// columns are 32-bit, so their values read as Int32 as Jet gives them.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Jet
{
    /// <summary>
    /// Wraps a SQLite reader or a DataTableReader and forwards every member to it, except that
    /// SQLite columns whose declared type names an integer are reported and returned as Int32.
    /// Closing it also disposes the command and closes the connection passed in at construction,
    /// when either is set.
    /// </summary>
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly DbDataReader _inner;
        private readonly IDisposable _command;
        private readonly OleDbConnection _closeWith;

        internal OleDbDataReader(DbDataReader inner, IDisposable command, OleDbConnection closeWith)
        {
            _inner = inner;
            _command = command;
            _closeWith = closeWith;
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(_inner.GetOrdinal(name)); } }
        public override int Depth { get { return _inner.Depth; } }
        public override int FieldCount { get { return _inner.FieldCount; } }
        public override bool HasRows { get { return _inner.HasRows; } }
        public override bool IsClosed { get { return _inner.IsClosed; } }
        public override int RecordsAffected { get { return _inner.RecordsAffected; } }

        public override bool GetBoolean(int ordinal) { return _inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return _inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return _inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return _inner.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return _inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return _inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return _inner.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override Type GetFieldType(int ordinal) { return IsLong(ordinal) ? typeof(int) : _inner.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return _inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return _inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return _inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return IsLong(ordinal) ? Convert.ToInt32(_inner.GetValue(ordinal)) : _inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return _inner.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return _inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
        public override DataTable GetSchemaTable()
        {
            DataTable schema = _inner.GetSchemaTable();
            if (schema != null && schema.Columns.Contains("DataType"))
            {
                for (int i = 0; i < schema.Rows.Count && i < FieldCount; i++)
                {
                    if (IsLong(i))
                    {
                        schema.Rows[i]["DataType"] = typeof(int);
                    }
                }
            }
            return schema;
        }
        public override string GetString(int ordinal) { return _inner.GetString(ordinal); }
        public override object GetValue(int ordinal)
        {
            object value = _inner.GetValue(ordinal);
            // A stored integer beyond the Int32 range makes Convert.ToInt32 throw
            // OverflowException here, while a real Jet LONG column cannot hold such a value.
            return value is long && IsLong(ordinal) ? (object)Convert.ToInt32(value) : value;
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        private bool IsLong(int ordinal)
        {
            if (!(_inner is SqliteDataReader))
            {
                return false;
            }
            string type = (_inner.GetDataTypeName(ordinal) ?? string.Empty).Split('(')[0].Trim().ToUpperInvariant();
            return type == "LONG" || type == "INTEGER" || type == "INT" || type == "COUNTER" || type == "AUTOINCREMENT";
        }
        public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }
        public override bool NextResult() { return _inner.NextResult(); }
        public override bool Read() { return _inner.Read(); }

        public override void Close()
        {
            _inner.Close();
            if (_command != null)
            {
                _command.Dispose();
            }
            if (_closeWith != null)
            {
                _closeWith.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }
    }
}
