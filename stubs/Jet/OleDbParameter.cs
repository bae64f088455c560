// Stand-in for System.Data.OleDb.OleDbParameter and OleDbParameterCollection (Windows OLE DB).
// Jet binds parameters by position, so the names ("?") are not used to match.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Jet
{
    /// <summary>
    /// Holds parameter settings in plain fields, and the collection keeps the parameters in a list
    /// in the order they were added, with name lookups ignoring case.
    /// </summary>
    public sealed class OleDbParameter : DbParameter
    {
        private string _name = string.Empty;
        private string _sourceColumn = string.Empty;
        private object _value;
        private DbType _dbType = DbType.String;

        public OleDbParameter()
        {
        }

        /// <summary>
        /// DbType stays String whatever the value is; the real OleDbParameter infers its type from
        /// the value it is given.
        /// </summary>
        public OleDbParameter(string name, object value)
        {
            _name = name;
            Value = value;
        }

        public OleDbParameter(string name, OleDbType type)
        {
            _name = name;
            // Every type other than Date becomes Double, whereas the real class maps each
            // OleDbType to its own DbType.
            _dbType = type == OleDbType.Date ? DbType.DateTime : DbType.Double;
        }

        public override DbType DbType
        {
            get { return _dbType; }
            set { _dbType = value; }
        }

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return _name; }
            set { _name = value ?? string.Empty; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return _sourceColumn; }
            set { _sourceColumn = value ?? string.Empty; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        public override object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void ResetDbType()
        {
            _dbType = DbType.String;
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

        public OleDbParameter Add(string name, OleDbType type)
        {
            OleDbParameter parameter = new OleDbParameter(name, type);
            _items.Add(parameter);
            return parameter;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            OleDbParameter parameter = new OleDbParameter(name, value);
            _items.Add(parameter);
            return parameter;
        }

        public override int Add(object value)
        {
            _items.Add((OleDbParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            _items.Clear();
        }

        public override bool Contains(object value)
        {
            return _items.Contains(value as OleDbParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return _items.IndexOf(value as OleDbParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return _items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            _items.Insert(index, (OleDbParameter)value);
        }

        public override bool IsFixedSize
        {
            get { return false; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool IsSynchronized
        {
            get { return false; }
        }

        public override void Remove(object value)
        {
            _items.Remove((OleDbParameter)value);
        }

        public override void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            // A missing name gives index -1, so List throws ArgumentOutOfRangeException; the real
            // collection throws IndexOutOfRangeException.
            _items.RemoveAt(IndexOf(parameterName));
        }

        public override object SyncRoot
        {
            get { return ((ICollection)_items).SyncRoot; }
        }

        protected override DbParameter GetParameter(int index)
        {
            return _items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return _items[IndexOf(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            _items[index] = (OleDbParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            _items[IndexOf(parameterName)] = (OleDbParameter)value;
        }
    }
}
