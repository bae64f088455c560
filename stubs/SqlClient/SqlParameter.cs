// Stand-in for System.Data.SqlClient.SqlParameter and SqlParameterCollection (SQL Server's client):
// the members CoreData.Net2 calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace SqlClient
{
    public class SqlParameter
    {
        private SqlParameter()
        {
            Direction = ParameterDirection.Input;
        }

        public SqlParameter(string parameterName, SqlDbType dbType)
            : this()
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size)
            : this(parameterName, dbType)
        {
            Size = size;
        }

        public string ParameterName { get; set; }
        public SqlDbType SqlDbType { get; set; }
        public int Size { get; set; }
        public object Value { get; set; }
        public ParameterDirection Direction { get; set; }
    }

    public class SqlParameterCollection : IEnumerable
    {
        private readonly List<SqlParameter> _list = new List<SqlParameter>();

        public SqlParameter Add(SqlParameter parameter)
        {
            // A null parameter is added here with no check, while SqlClient's Add throws
            // ArgumentNullException for null.
            _list.Add(parameter);
            return parameter;
        }

        public SqlParameter Add(string parameterName, SqlDbType dbType)
        {
            return Add(new SqlParameter(parameterName, dbType));
        }

        public SqlParameter Add(string parameterName, SqlDbType dbType, int size)
        {
            return Add(new SqlParameter(parameterName, dbType, size));
        }

        /// <summary>
        /// By name, with or without the leading @, ignoring case as SQL Server does.
        /// </summary>
        public SqlParameter this[string parameterName]
        {
            get
            {
                SqlParameter found = Find(parameterName);
                if (found == null)
                    throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + parameterName + "' is not contained by this SqlParameterCollection.");
                return found;
            }
        }

        internal SqlParameter Find(string parameterName)
        {
            string name = parameterName.TrimStart('@');
            foreach (SqlParameter parameter in _list)
                if (string.Compare((parameter.ParameterName ?? string.Empty).TrimStart('@'), name, StringComparison.OrdinalIgnoreCase) == 0)
                    return parameter;
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
