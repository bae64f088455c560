// Stand-in for System.Data.OleDb.OleDbConnection with the Jet 4.0 / ACE 12.0 OLE DB providers,
// which exist only on Windows. A source whose Extended Properties name Excel is read through
// ExcelDataReader (ExcelWorkbook); any other Data Source is an Access database, kept here as a
// SQLite file at that path through Mono.Data.Sqlite. The MSDAORA (Oracle) provider hands on to the
// Oracle client stand-in (assembly OracleClient), loaded by name when the program ships it.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace Jet
{
    /// <summary>
    /// Opens a Jet or ACE connection string by choosing a backing store: an Excel workbook when
    /// Extended Properties mention Excel, otherwise a SQLite file opened with FailIfMissing, or an
    /// Oracle connection for MSDAORA. Commands, readers and transactions reach that store through
    /// the internal Inner and Workbook properties, and Close drops both and returns the connection
    /// to Closed.
    /// </summary>
    public sealed class OleDbConnection : DbConnection
    {
        private string _connectionString = string.Empty;
        private ConnectionState _state = ConnectionState.Closed;
        private DbConnection _inner;
        private ExcelWorkbook _workbook;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value ?? string.Empty; }
        }

        public override string DataSource
        {
            get { return Builder.DataSource; }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string ServerVersion
        {
            // A fixed string, returned even while the connection is closed; the real
            // OleDbConnection reports the provider's version and throws InvalidOperationException
            // when closed.
            get { return "04.00.0000"; }
        }

        public override ConnectionState State
        {
            get { return _state; }
        }

        private OleDbConnectionStringBuilder Builder
        {
            get { return new OleDbConnectionStringBuilder(_connectionString); }
        }

        internal bool IsExcel
        {
            get { return _workbook != null; }
        }

        internal ExcelWorkbook Workbook
        {
            get { return _workbook; }
        }

        internal DbConnection Inner
        {
            get { return _inner; }
        }

        public override void Open()
        {
            if (_state == ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            OleDbConnectionStringBuilder builder = Builder;
            if (string.Equals(builder.Provider, "MSDAORA", StringComparison.OrdinalIgnoreCase))
            {
                OpenOracle(builder);
                return;
            }
            if (builder.Provider.IndexOf("Microsoft.Jet.OLEDB", StringComparison.OrdinalIgnoreCase) < 0
                && builder.Provider.IndexOf("Microsoft.ACE.OLEDB", StringComparison.OrdinalIgnoreCase) < 0)
            {
                throw new InvalidOperationException("The '" + builder.Provider + "' provider is not registered on the local machine.");
            }
            string path = builder.DataSource;
            if (string.IsNullOrEmpty(path))
            {
                throw new OleDbException("No Data Source given in the connection string.");
            }
            if (!File.Exists(path))
            {
                throw new OleDbException("Could not find file '" + Path.GetFullPath(path) + "'.");
            }
            string extended = builder.ContainsKey("Extended Properties") ? Convert.ToString(builder["Extended Properties"]) : string.Empty;
            if (extended.IndexOf("Excel", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                try
                {
                    _workbook = ExcelWorkbook.Load(path, extended);
                }
                catch (Exception e)
                {
                    throw new OleDbException("External table is not in the expected format. " + e.Message, e);
                }
            }
            else
            {
                try
                {
                    _inner = OpenSqlite(path, true);
                }
                catch (SqliteException e)
                {
                    throw new OleDbException(e.Message, e);
                }
            }
            // State changes here without calling OnStateChange, so StateChange handlers never
            // fire, unlike the real class, which raises StateChange on Open and Close.
            _state = ConnectionState.Open;
        }

        private void OpenOracle(OleDbConnectionStringBuilder builder)
        {
            Type oracle = Type.GetType("System.Data.OracleClient.OracleConnection, OracleClient");
            if (oracle == null)
            {
                throw new InvalidOperationException("The 'MSDAORA' provider is not registered on the local machine.");
            }
            builder.Remove("Provider");
            DbConnection connection = (DbConnection)Activator.CreateInstance(oracle, builder.ConnectionString);
            try
            {
                connection.Open();
            }
            catch (DbException e)
            {
                connection.Dispose();
                throw new OleDbException(e.Message, e);
            }
            _inner = connection;
            _state = ConnectionState.Open;
        }

        internal static SqliteConnection OpenSqlite(string path, bool failIfMissing)
        {
            SqliteConnectionStringBuilder sqliteBuilder = new SqliteConnectionStringBuilder();
            sqliteBuilder.DataSource = path;
            sqliteBuilder.FailIfMissing = failIfMissing;
            SqliteConnection connection = new SqliteConnection(sqliteBuilder.ConnectionString);
            connection.Open();
            // Access lists its tables in MSysObjects (Type 1 = local table, 5 = query).
            using (SqliteCommand command = connection.CreateCommand())
            {
                // The view gives only Name and Type, whereas Access's own MSysObjects table
                // carries many more columns.
                command.CommandText = "CREATE TEMP VIEW IF NOT EXISTS MSysObjects AS SELECT name AS Name, " +
                    "CASE type WHEN 'table' THEN 1 ELSE 5 END AS Type FROM main.sqlite_master " +
                    "WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite_%'";
                command.ExecuteNonQuery();
            }
            return connection;
        }

        public override void Close()
        {
            if (_inner != null)
            {
                _inner.Dispose();
                _inner = null;
            }
            _workbook = null;
            _state = ConnectionState.Closed;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public new OleDbTransaction BeginTransaction()
        {
            return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            RequireOpen();
            if (_inner == null)
            {
                throw new OleDbException("The Excel source takes no transactions.");
            }
            return new OleDbTransaction(this, _inner.BeginTransaction(isolationLevel));
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand(string.Empty, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        public override DataTable GetSchema(string collectionName)
        {
            return GetSchema(collectionName, new string[0]);
        }

        /// <summary>
        /// The "Tables" collection as Jet gives it: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME,
        /// TABLE_TYPE, ... ordered by name. Restriction 2 is the table name, 3 the table type.
        /// </summary>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            RequireOpen();
            // Only the Tables collection exists here; the real class also serves collections such
            // as Columns, Indexes and Procedures.
            if (!string.Equals(collectionName, "Tables", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("The schema collection '" + collectionName + "' is not supported.");
            }
            DataTable tables = new DataTable("Tables");
            tables.Columns.Add("TABLE_CATALOG", typeof(string));
            tables.Columns.Add("TABLE_SCHEMA", typeof(string));
            tables.Columns.Add("TABLE_NAME", typeof(string));
            tables.Columns.Add("TABLE_TYPE", typeof(string));
            tables.Columns.Add("TABLE_GUID", typeof(Guid));
            tables.Columns.Add("DESCRIPTION", typeof(string));
            tables.Columns.Add("TABLE_PROPID", typeof(long));
            tables.Columns.Add("DATE_CREATED", typeof(DateTime));
            tables.Columns.Add("DATE_MODIFIED", typeof(DateTime));

            // TABLE_GUID, DESCRIPTION, TABLE_PROPID and both dates stay null, and only the TABLE
            // and VIEW types appear; Jet also lists system tables and fills the creation and
            // change dates.
            if (_workbook != null)
            {
                foreach (string name in _workbook.TableNames)
                {
                    tables.Rows.Add(DBNull.Value, DBNull.Value, name, "TABLE");
                }
            }
            else if (_inner is SqliteConnection)
            {
                using (SqliteCommand command = ((SqliteConnection)_inner).CreateCommand())
                {
                    command.CommandText = "SELECT name, type FROM main.sqlite_master " +
                        "WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite_%'";
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            tables.Rows.Add(DBNull.Value, DBNull.Value, reader.GetString(0),
                                reader.GetString(1) == "table" ? "TABLE" : "VIEW");
                        }
                    }
                }
            }

            string nameRestriction = Restriction(restrictionValues, 2);
            string typeRestriction = Restriction(restrictionValues, 3);
            DataView view = new DataView(tables);
            view.Sort = "TABLE_NAME";
            DataTable result = tables.Clone();
            foreach (DataRowView row in view)
            {
                if (nameRestriction != null && !string.Equals(nameRestriction, (string)row["TABLE_NAME"], StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (typeRestriction != null && !string.Equals(typeRestriction, (string)row["TABLE_TYPE"], StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                result.ImportRow(row.Row);
            }
            return result;
        }

        private static string Restriction(string[] restrictionValues, int index)
        {
            if (restrictionValues == null || restrictionValues.Length <= index || string.IsNullOrEmpty(restrictionValues[index]))
            {
                return null;
            }
            return restrictionValues[index];
        }

        internal void RequireOpen()
        {
            if (_state != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is not open.");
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
