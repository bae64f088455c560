// Stand-in for System.Data.SqlClient.SqlDataReader (SQL Server's client): reads the rows a SqlCommand of
// the SqlClient stand-in fetched.
using System;
using System.Collections.Generic;

namespace SqlClient
{
    public class SqlDataReader : IDisposable
    {
        private readonly List<string> _names;
        private readonly List<object[]> _rows;
        private int _index = -1;
        private bool _closed;

        internal SqlDataReader(List<string> names, List<object[]> rows)
        {
            _names = names;
            _rows = rows;
        }

        public bool Read()
        {
            if (_closed)
                throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
            _index++;
            return _index < _rows.Count;
        }

        public int FieldCount
        {
            get { return _names.Count; }
        }

        public bool HasRows
        {
            get { return _rows.Count > 0; }
        }

        public string GetName(int i)
        {
            return _names[i];
        }

        public int GetOrdinal(string name)
        {
            for (int i = 0; i < _names.Count; i++)
                if (string.Compare(_names[i], name, StringComparison.OrdinalIgnoreCase) == 0)
                    return i;
            throw new IndexOutOfRangeException(name);
        }

        public object GetValue(int i)
        {
            if (_index < 0 || _index >= _rows.Count)
                throw new InvalidOperationException("Invalid attempt to read when no data is present.");
            return _rows[_index][i];
        }

        public object this[int i]
        {
            get { return GetValue(i); }
        }

        public object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public bool IsDBNull(int i)
        {
            return GetValue(i) is DBNull;
        }

        public int GetInt32(int i)
        {
            return Convert.ToInt32(GetValue(i));
        }

        public string GetString(int i)
        {
            return (string)GetValue(i);
        }

        public bool IsClosed
        {
            get { return _closed; }
        }

        public void Close()
        {
            _closed = true;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
