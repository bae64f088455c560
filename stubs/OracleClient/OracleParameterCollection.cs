// Stand-in for System.Data.OracleClient.OracleParameterCollection (Oracle's client is not on this machine):
// the bind variables of an OracleCommand, found by name with or without the leading ':'.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OracleClient
{
    public sealed class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<OracleParameter> items = new List<OracleParameter>();

        public new OracleParameter this[int index]
        {
            get { return items[index]; }
        }

        public new OracleParameter this[string parameterName]
        {
            get
            {
                int i = IndexOf(parameterName);
                if (i < 0) throw new IndexOutOfRangeException("OracleParameter '" + parameterName + "' is not in the collection.");
                return items[i];
            }
        }

        public OracleParameter Add(OracleParameter value)
        {
            items.Add(value);
            return value;
        }

        public OracleParameter AddWithValue(string parameterName, object value)
        {
            return Add(new OracleParameter(parameterName, value));
        }

        /// <summary>
        /// Takes any object that casts to OracleParameter, null included, without checking whether
        /// another collection holds it; the public class throws in both cases.
        /// </summary>
        public override int Add(object value)
        {
            items.Add((OracleParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object v in values) Add(v);
        }

        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains((OracleParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override int Count { get { return items.Count; } }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf((OracleParameter)value); }

        public override int IndexOf(string parameterName)
        {
            string bind = (parameterName ?? string.Empty).TrimStart(':').ToUpperInvariant();
            for (int i = 0; i < items.Count; i++)
                if (items[i].BindName == bind) return i;
            return -1;
        }

        public override void Insert(int index, object value) { items.Insert(index, (OracleParameter)value); }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        /// <summary>
        /// A parameter the collection does not hold is ignored here; the public class throws
        /// ArgumentException.
        /// </summary>
        public override void Remove(object value) { items.Remove((OracleParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        /// <summary>
        /// An unknown name gives ArgumentOutOfRangeException from List.RemoveAt(-1); the public
        /// class throws IndexOutOfRangeException.
        /// </summary>
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return this[parameterName]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (OracleParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (OracleParameter)value; }
    }
}
