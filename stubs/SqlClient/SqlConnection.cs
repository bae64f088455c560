// Stand-in for System.Data.SqlClient.SqlConnection (SQL Server's client). No SQL Server runs here: the
// database named in the connection string (Database= or Initial Catalog=) is a SQLite file,
// <folder>/<database>.sqlite, opened through Mono.Data.Sqlite. The folder is the environment variable
// SQLCLIENT_STANDIN_DIR, else sqlclient-standin in the temporary folder. Server, user and password
// name no server here and are not checked.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace SqlClient
{
    public class SqlConnection : IDisposable
    {
        private SqliteConnection _sqlite;

        public SqlConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public string Database
        {
            get
            {
                string database = null;
                foreach (string part in (ConnectionString ?? string.Empty).Split(';'))
                {
                    int equals = part.IndexOf('=');
                    if (equals < 0)
                        continue;
                    string key = part.Substring(0, equals).Trim().ToLowerInvariant();
                    if (key == "database" || key == "initial catalog")
                        database = part.Substring(equals + 1).Trim();
                }
                // When the connection string names no database, this stub gives null, while
                // SqlClient's Database gives an empty string.
                return database;
            }
        }

        private static string DataDirectory
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("SQLCLIENT_STANDIN_DIR");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Path.GetTempPath(), "sqlclient-standin");
                return folder;
            }
        }

        public void Open()
        {
            string database = Database;
            // With no database named, this stub throws SqlException, while SqlClient opens the
            // login's default database.
            if (string.IsNullOrEmpty(database))
                throw new SqlException("Cannot open database: the connection string names no database.");
            foreach (char c in Path.GetInvalidFileNameChars())
                database = database.Replace(c, '_');
            Directory.CreateDirectory(DataDirectory);
            // A second Open on an open connection is not checked here, while SqlClient's Open
            // throws InvalidOperationException in that state.
            _sqlite = new SqliteConnection("Data Source=" + Path.Combine(DataDirectory, database + ".sqlite"));
            _sqlite.Open();
            using (SqliteCommand command = _sqlite.CreateCommand())
            {
                command.CommandText = "pragma synchronous = off; create table if not exists sqlclient_procedure (name text primary key collate nocase, parameters text, body text)";
                command.ExecuteNonQuery();
            }
        }

        internal SqliteConnection Sqlite
        {
            get
            {
                if (_sqlite == null)
                    throw new InvalidOperationException("ExecuteNonQuery requires an open and available Connection. The connection's current state is closed.");
                return _sqlite;
            }
        }

        public void Close()
        {
            if (_sqlite != null)
            {
                _sqlite.Close();
                _sqlite.Dispose();
                _sqlite = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
