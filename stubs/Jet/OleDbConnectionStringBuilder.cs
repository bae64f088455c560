// Stand-in for System.Data.OleDb.OleDbConnectionStringBuilder (Windows OLE DB): the Provider and
// Data Source keys as properties; any other key through the indexer.
using System;
using System.Data.Common;

namespace Jet
{
    public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public OleDbConnectionStringBuilder()
        {
        }

        public OleDbConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string Provider
        {
            get { return Get("Provider"); }
            set { this["Provider"] = value; }
        }

        public string DataSource
        {
            get { return Get("Data Source"); }
            set { this["Data Source"] = value; }
        }

        private string Get(string key)
        {
            object value;
            return TryGetValue(key, out value) ? Convert.ToString(value) : string.Empty;
        }
    }
}
