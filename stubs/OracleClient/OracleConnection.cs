// Stand-in for System.Data.OracleClient.OracleConnection (Oracle's client is not on this machine).
// It opens a MariaDB session through MySqlConnector and switches it to Oracle's SQL mode (see SessionMode).
// Mapping: Host/Port of "Data Source=(DESCRIPTION=...(Host=)(Port=)...)" (or "host:port/sid") name the MariaDB
// server, User ID/Password its account, and the schema is the user's own database (as Oracle resolves
// unqualified names); the SID itself is not needed.
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleConnection : DbConnection
    {
        /// <summary>
        /// The session's SQL mode: Oracle's syntax, '' stored as NULL, and a backslash in a text literal taken
        /// as it stands, as Oracle does.
        /// </summary>
        internal const string SessionMode = "ORACLE,EMPTY_STRING_IS_NULL,NO_BACKSLASH_ESCAPES";

        private string connectionString = string.Empty;
        private string dataSource = string.Empty;
        private MySqlConnectionStringBuilder builder;
        internal MySqlConnection Inner;

        public OracleConnection() { }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value ?? string.Empty;
                builder = Map(connectionString, out dataSource);
            }
        }

        /// <summary>Turns an Oracle connection string into the MariaDB one.</summary>
        private static MySqlConnectionStringBuilder Map(string oracle, out string dataSource)
        {
            string user = null, password = null;
            dataSource = string.Empty;
            foreach (string part in oracle.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string key = part.Substring(0, eq).Trim().ToUpperInvariant();
                string value = part.Substring(eq + 1).Trim();
                // Keys other than user, password and data source, such as Pooling or Integrated
                // Security, are dropped here, whereas OracleClient honours them.
                if (key == "USER ID" || key == "UID" || key == "USER" || key == "USERNAME") user = value;
                else if (key == "PASSWORD" || key == "PWD") password = value;
                else if (key == "DATA SOURCE" || key == "SERVER") dataSource = value;
            }
            string host = "127.0.0.1";
            uint port = 3306;
            Match m = Regex.Match(dataSource, @"\(\s*HOST\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                host = m.Groups[1].Value;
                Match p = Regex.Match(dataSource, @"\(\s*PORT\s*=\s*(\d+)\s*\)", RegexOptions.IgnoreCase);
                if (p.Success) port = uint.Parse(p.Groups[1].Value);
            }
            else
            {
                // Easy-connect form: host[:port][/service]
                m = Regex.Match(dataSource, @"^([^:/()\s]+)(?::(\d+))?(?:/.*)?$");
                if (m.Success && (m.Groups[2].Success || dataSource.IndexOf('/') >= 0))
                {
                    host = m.Groups[1].Value;
                    if (m.Groups[2].Success) port = uint.Parse(m.Groups[2].Value);
                }
            }
            var b = new MySqlConnectionStringBuilder();
            b.Server = host;
            b.Port = port;
            b.UserID = user ?? string.Empty;
            b.Password = password ?? string.Empty;
            b.Database = (user ?? string.Empty).ToLowerInvariant();
            b.TreatTinyAsBoolean = false;
            b.GuidFormat = MySqlGuidFormat.None;
            b.ConvertZeroDateTime = true;
            b.AllowUserVariables = false;
            b.UseAffectedRows = false;
            b.IgnoreCommandTransaction = true;
            b.NoBackslashEscapes = true;
            return b;
        }

        public override string Database { get { return builder != null ? builder.Database : string.Empty; } }

        public override string DataSource { get { return dataSource; } }

        /// <summary>
        /// Before the first Open this gives an empty string, unlike OracleConnection, which throws
        /// InvalidOperationException while the connection is closed.
        /// </summary>
        public override string ServerVersion { get { return Inner != null ? Inner.ServerVersion : string.Empty; } }

        public override ConnectionState State { get { return Inner != null ? Inner.State : ConnectionState.Closed; } }

        public override void Open()
        {
            if (builder == null) throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            if (Inner == null) Inner = new MySqlConnection(builder.ConnectionString);
            try
            {
                Inner.Open();
                using (var set = new MySqlCommand("SET sql_mode='" + SessionMode + "'", Inner)) set.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                throw OracleException.From(e);
            }
        }

        public override void Close()
        {
            if (Inner != null) Inner.Close();
        }

        public new OracleTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public new OracleTransaction BeginTransaction(IsolationLevel il)
        {
            return (OracleTransaction)BeginDbTransaction(il);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (State != ConnectionState.Open) throw new InvalidOperationException("Connection must be open for this operation");
            // Any isolation level other than Unspecified is passed to MariaDB as given, whereas
            // OracleClient accepts only ReadCommitted and Serializable.
            return new OracleTransaction(this, Inner.BeginTransaction(isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel));
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public new OracleCommand CreateCommand()
        {
            return new OracleCommand(string.Empty, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        public static void ClearPool(OracleConnection connection)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            // A connection that was never opened clears no pool here, whereas OracleClient clears
            // the pool for the connection string.
            if (connection.Inner != null) MySqlConnection.ClearPool(connection.Inner);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
            base.Dispose(disposing);
        }
    }
}
