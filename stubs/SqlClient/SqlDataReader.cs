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

        public string GetName(int i)
        {
            return _names[i];
        }

        public object GetValue(int i)
        {
            if (_index < 0 || _index >= _rows.Count)
                throw new InvalidOperationException("Invalid attempt to read when no data is present.");
            return _rows[_index][i];
        }

        public bool IsDBNull(int i)
        {
            return GetValue(i) is DBNull;
        }

        public int GetInt32(int i)
        {
            // Converts any value Convert.ToInt32 accepts, while SqlClient's GetInt32 throws
            // InvalidCastException unless the column holds an int.
            return Convert.ToInt32(GetValue(i));
        }

        public string GetString(int i)
        {
            return (string)GetValue(i);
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
